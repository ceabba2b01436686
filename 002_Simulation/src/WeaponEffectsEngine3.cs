/*
 * Spawns pooled hit effects and plays positional sounds for the weapons whose PlayerEntityNode3
 * nodes the engine has accepted. Nodes are indexed by item descriptor. For weapons owned locally
 * or by AI, the crew hit events are also wired to per-category handlers, and every hit reported
 * through the ShotFiredObserver is routed by target kind in OnHit. Each handler picks a prefab,
 * stores it in that category's shared prefab field and asks a pool for an instance. The pool's
 * factory reads the same field, so the field must be set before Use. Add preallocates one instance
 * of each effect plus one audio object.
 */
using Svelto.ECS;
using System.Collections.Generic;
using UnityEngine;
using System;
using Svelto.IoC;
using Svelto.Context;
using Svelto.Observer;
using Simulation.Hardware.Weapons;

sealed class WeaponEffectsEngine3 : IWaitForFrameworkDestruction, IEngine, INodesEngine, INodeEngine<INode>
{
    /// <summary>
    /// Each factory reads a mutable prefab field when it is invoked, not a prefab captured at this
    /// point. The pools invoke these through Preallocate and Use.
    /// </summary>
    public WeaponEffectsEngine3()
    {
        _audioFactory = CreateAudioObject;
        _sensorEffectFactory = () => GameObjectPoolExtensions.AddRecycleOnDisableForParticles(ObjectPool, _sensorPrefab, true, true);
        _armorEffectFactory = () => GameObjectPoolExtensions.AddRecycleOnDisableForParticles(ObjectPool, _armorPrefab, true, true);
        _engineParticleFactory = () => CreateEngineParticles(_enginePrefab);
        _weaponEffectFactory = () => GameObjectPoolExtensions.AddRecycleOnDisableForParticles(ObjectPool, _weaponPrefab, true, true);
        _shieldEffectFactory = CreateShieldEffect;
        _cargoEffectFactory = () => GameObjectPoolExtensions.AddRecycleOnDisableForParticles(ObjectPool, _cargoPrefab, true, true);
        _powerEffectFactory = CreatePowerEffect;
    }

    /// <summary>
    /// Chains to the parameterless constructor so the factories exist before OnHit can run.
    /// </summary>
    public WeaponEffectsEngine3(ShotFiredObserver shotFiredObserver) : this()
    {
        _shotFiredObserver = shotFiredObserver;
        // OnFrameworkDestroyed removes the subscription with a new ObserverAction that wraps the
        // same method.
        _shotFiredObserver.AddAction(new ObserverAction<HitInfo>(OnHit));
    }

    void IWaitForFrameworkDestruction.OnFrameworkDestroyed()
    {
        _shotFiredObserver.RemoveAction(new ObserverAction<HitInfo>(OnHit));
    }

    [Inject]
    public GameObjectPool ObjectPool { get; private set; }
    [Inject]
    public ParticleSystemPool ParticlePool { get; private set; }
    [Inject]
    public TargetRegistry SoundPool { get; private set; }
    [Inject]
    public PlayerRosterBuilder EffectPool { get; private set; }

    public Type[] AcceptedNodes()
    {
        return new Type[] { typeof(PlayerEntityNode3) };
    }

    public void Add(INode node)
    {
        PlayerEntityNode3 playerNode = node as PlayerEntityNode3;

        // Assignment through the indexer, so a second node with the same descriptor replaces the
        // first instead of throwing.
        _nodes[playerNode.InventoryComponent.itemDescriptor] = playerNode;

        // Only weapons owned locally or by AI receive crew hit events. Other weapons get effects
        // only through OnHit.
        if (playerNode.StatusComponent.weaponOwnedByMe || playerNode.StatusComponent.ownedByAi)
        {
            SubscribeHitEvents(playerNode.HullComponent);
        }

        // Runs for every node and leaves the shared prefab fields holding this node's choices.
        PreallocateEffects(playerNode, playerNode.StatusComponent.UsesAlternateEffects());
    }

    public void Remove(INode node)
    {
        PlayerEntityNode3 playerNode = node as PlayerEntityNode3;

        if (playerNode.StatusComponent.weaponOwnedByMe || playerNode.StatusComponent.ownedByAi)
        {
            // Detaches exactly the set that SubscribeHitEvents attached, including both handlers
            // on GetHitEnemy.
            Crew crew = playerNode.HullComponent;

            crew.GetHitEnemy().subscribers -= OnPlayerHit;
            crew.GetHitAlly().subscribers -= OnFriendlyHit;
            crew.GetHitEnvironment().subscribers -= OnGroundedHit;
            crew.GetHitEnemy().subscribers -= OnImpactHit;
            crew.GetHitEnemySplash().subscribers -= OnEnvironmentHit;
            crew.GetHitProtonium().subscribers -= OnStructureHit;
            crew.GetHitShield().subscribers -= OnShieldHit;
        }
    }

    void OnHit(ref HitInfo hitInfo)
    {
        ItemDescriptor item = hitInfo.Item;

        // Hits for items the engine has not accepted are dropped here, because each handler
        // indexes _nodes directly and would throw on a missing key.
        if (_nodes.ContainsKey(item) == false)
            return;

        // Target kinds not listed produce no effect. Player hits prefer impact, then grounded,
        // then plain. Environment hits split on friendliness. The sender argument is null on this
        // path.
        switch (hitInfo.TargetKind)
        {
            case TargetType.Player:
                if (hitInfo.HasImpact)
                    OnImpactHit(null, hitInfo);
                else if (hitInfo.IsGrounded)
                    OnGroundedHit(null, hitInfo);
                else
                    OnPlayerHit(null, hitInfo);
                break;
            case TargetType.Environment:
                if (hitInfo.IsFriendly)
                    OnFriendlyHit(null, hitInfo);
                else
                    OnEnvironmentHit(null, hitInfo);
                break;
            case TargetType.FusionShield:
                OnShieldHit(null, hitInfo);
                break;
            case TargetType.TeamBase:
            case TargetType.FusionTower:
                OnStructureHit(null, hitInfo);
                break;
        }
    }

    void SubscribeHitEvents(Crew crew)
    {
        crew.GetHitEnemy().subscribers += OnPlayerHit;
        crew.GetHitAlly().subscribers += OnFriendlyHit;
        crew.GetHitEnvironment().subscribers += OnGroundedHit;
        // GetHitEnemy carries two handlers, so one enemy hit places both an engine or armor effect
        // (OnPlayerHit) and a shield impact effect (OnImpactHit).
        crew.GetHitEnemy().subscribers += OnImpactHit;
        crew.GetHitEnemySplash().subscribers += OnEnvironmentHit;
        crew.GetHitProtonium().subscribers += OnStructureHit;
        crew.GetHitShield().subscribers += OnShieldHit;
    }

    void PreallocateEffects(PlayerEntityNode3 node, bool useAlternate)
    {
        // Cargo effects are preallocated only in Normal and Ranked modes. In other modes the pool
        // builds them on first use.
        GameModeType gameMode = PlatformInfo.GetGameMode();

        if (gameMode == GameModeType.Normal || gameMode == GameModeType.Ranked)
        {
            // useAlternate picks the protonium prefab and the enemy variant otherwise. Elsewhere,
            // the non-alternate branch uses the second object or the enemy prefab.
            _cargoPrefab = useAlternate ? node.CargoComponent.GetImpactProtoniumPrefab() : node.CargoComponent.GetImpactProtoniumPrefabEnemy();
            ObjectPool.Preallocate(_cargoPrefab.name, 1, _cargoEffectFactory);
        }

        if (useAlternate)
        {
            _armorPrefab = node.ArmorComponent.GetFirstObject();
            _enginePrefab = node.EnginesComponent.GetAlternatePrefab();
            _weaponPrefab = node.WeaponsComponent.GetImpactShieldPrefab();
            _powerPrefab = node.PowerComponent.GetFirstObject();
        }
        else
        {
            _armorPrefab = node.ArmorComponent.GetSecondObject();
            _enginePrefab = node.EnginesComponent.GetPrefab();
            _weaponPrefab = node.WeaponsComponent.GetImpactShieldPrefabEnemy();
            _powerPrefab = node.PowerComponent.GetSecondObject();
        }

        _sensorPrefab = node.SensorComponent.GetPrefab();
        _shieldPrefab = node.ShieldComponent.GetImpactSelfPrefab();

        // One instance per category. The prefab fields were just set, so each factory builds this
        // node's prefab under that prefab's name.
        ObjectPool.Preallocate(_armorPrefab.name, 1, _armorEffectFactory);
        ParticlePool.Preallocate(_enginePrefab.name, 1, _engineParticleFactory);
        ObjectPool.Preallocate(_weaponPrefab.name, 1, _weaponEffectFactory);
        ObjectPool.Preallocate(_powerPrefab.name, 1, _powerEffectFactory);
        ObjectPool.Preallocate(_sensorPrefab.name, 1, _sensorEffectFactory);
        ObjectPool.Preallocate(_shieldPrefab.name, 1, _shieldEffectFactory);
        // Audio objects are pooled under the key 1, the same key PlaySound uses.
        ObjectPool.Preallocate(1, 1, _audioFactory);
    }

    void OnPlayerHit(Crew sender, HitInfo hitInfo)
    {
        PlayerEntityNode3 node = _nodes[hitInfo.Item];
        bool hasDamage = hitInfo.HasDamage;
        Vector3 position = hitInfo.Position;
        Quaternion rotation = hitInfo.Rotation;
        // onGround picks armor effects for grounded targets and engine particles otherwise. In
        // both, HasDamage chooses between the two prefab variants.
        bool onGround = ObjectUtilities.IsOnGround(hitInfo.TargetBody, hitInfo.TargetKind,
                                                   node.CrewComponent.GetGroundDistance(), SoundPool, EffectPool);
        var armor = node.ArmorComponent;

        if (onGround == false)
        {
            GameObject prefab = hasDamage ? node.EnginesComponent.GetAlternatePrefab() : node.EnginesComponent.GetPrefab();
            ParticleSystemUpdateBehaviour particles = UseEngineParticles(prefab);
            // Seed is treated as a percent. For example, 75 gives an emission of 0.75.
            particles.SetParticleEmissionPercent(hitInfo.Seed / 100f);
            PlaceEffect(particles.gameObject, position, rotation);
        }
        else
        {
            GameObject prefab = hasDamage ? armor.GetFirstObject() : armor.GetSecondObject();
            PlaceEffect(UseArmorEffect(prefab), position, rotation);
        }

        // Sound priority: penetrating first, then critical hits that deal damage, then the default
        // event.
        if (hitInfo.IsPenetrating)
            PlaySound(armor.GetName(), hitInfo.Position, hitInfo.Seed);
        else if (hasDamage && hitInfo.IsCritical)
            PlaySound(armor.GetEnemyHasHitPlayerAudioEvent(), hitInfo.Position, hitInfo.Seed);
        else
            PlaySound(armor.GetFooterText(), hitInfo.Position, hitInfo.Seed);
    }

    void OnFriendlyHit(Crew sender, HitInfo hitInfo)
    {
        PlayerEntityNode3 node = _nodes[hitInfo.Item];
        bool hasDamage = hitInfo.HasDamage;
        Vector3 position = hitInfo.Position;
        Quaternion rotation = hitInfo.Rotation;
        var engines = node.EnginesComponent;

        GameObject prefab = hasDamage ? engines.GetAlternatePrefab() : engines.GetPrefab();
        ParticleSystemUpdateBehaviour particles = UseEngineParticles(prefab);
        particles.SetParticleEmissionPercent(hitInfo.Seed / 100f);
        PlaceEffect(particles.gameObject, position, rotation);

        // Only environment and player targets get a sound. Other kinds show particles only.
        if (hitInfo.TargetKind == TargetType.Environment)
        {
            PlaySound(engines.GetSoundEvent(), position, hitInfo.Seed);
        }
        else if (hitInfo.TargetKind == TargetType.Player)
        {
            var armor = node.ArmorComponent;

            if (hitInfo.IsPenetrating)
                PlaySound(armor.GetName(), hitInfo.Position, hitInfo.Seed);
            else if (hasDamage && hitInfo.IsCritical)
                PlaySound(armor.GetEnemyHasHitPlayerAudioEvent(), hitInfo.Position, hitInfo.Seed);
            else
                PlaySound(armor.GetFooterText(), hitInfo.Position, hitInfo.Seed);
        }
    }

    void SetSoundParameter(string soundEvent, string parameter, int percent, GameObject audioObject)
    {
        // Parameter values are passed as fractions: a percent of 40 becomes 0.4.
        Fabric.EventManager.Instance.SetParameter(soundEvent, parameter, percent / 100f, audioObject);
    }

    void OnGroundedHit(Crew sender, HitInfo hitInfo)
    {
        PlayerEntityNode3 node = _nodes[hitInfo.Item];
        bool hasDamage = hitInfo.HasDamage;
        Vector3 position = hitInfo.Position;
        Quaternion rotation = hitInfo.Rotation;
        var weapons = node.WeaponsComponent;

        GameObject prefab = hasDamage ? weapons.GetImpactShieldPrefab() : weapons.GetImpactShieldPrefabEnemy();
        PlaceEffect(UseWeaponEffect(prefab), position, rotation);

        // The hit-me audio event is used only when the hit both deals damage and is critical.
        string soundEvent = hasDamage && hitInfo.IsCritical ? weapons.GetImpactShieldAudioEventHitMe() : weapons.GetImpactShieldAudioEvent();
        PlaySound(soundEvent, position, hitInfo.Seed);
    }

    void OnImpactHit(Crew sender, HitInfo hitInfo)
    {
        PlayerEntityNode3 node = _nodes[hitInfo.Item];
        Vector3 position = hitInfo.Position;
        Quaternion rotation = hitInfo.Rotation;
        var shield = node.ShieldComponent;

        // Shield impacts use one prefab regardless of damage, and always play the self-impact
        // audio event.
        GameObject prefab = shield.GetImpactSelfPrefab();
        PlaceEffect(UseShieldEffect(prefab), position, rotation);
        PlaySound(shield.GetImpactSelfAudioEvent(), position, hitInfo.Seed);
    }

    void OnEnvironmentHit(Crew sender, HitInfo hitInfo)
    {
        PlayerEntityNode3 node = _nodes[hitInfo.Item];
        bool hasDamage = hitInfo.HasDamage;
        Vector3 position = hitInfo.Position;
        Quaternion rotation = hitInfo.Rotation;

        // Friendly hits reuse engine particles, and other hits use the sensor prefab. The sensor
        // sound plays in either case.
        if (hitInfo.IsFriendly)
        {
            GameObject prefab = hasDamage ? node.EnginesComponent.GetAlternatePrefab() : node.EnginesComponent.GetPrefab();
            ParticleSystemUpdateBehaviour particles = UseEngineParticles(prefab);
            particles.SetParticleEmissionPercent(hitInfo.Seed / 100f);
            PlaceEffect(particles.gameObject, position, rotation);
        }
        else
        {
            GameObject prefab = node.SensorComponent.GetPrefab();
            PlaceEffect(UseSensorEffect(prefab), position, rotation);
        }

        PlaySound(node.SensorComponent.GetSoundEvent(), position, hitInfo.Seed);
    }

    void OnStructureHit(Crew sender, HitInfo hitInfo)
    {
        PlayerEntityNode3 node = _nodes[hitInfo.Item];
        bool hasDamage = hitInfo.HasDamage;
        Vector3 position = hitInfo.Position;
        Quaternion rotation = hitInfo.Rotation;
        var cargo = node.CargoComponent;

        // Structure hits place a cargo effect and play no sound.
        GameObject prefab = hasDamage ? cargo.GetImpactProtoniumPrefab() : cargo.GetImpactProtoniumPrefabEnemy();
        PlaceEffect(UseCargoEffect(prefab), position, rotation);
    }

    void OnShieldHit(Crew sender, HitInfo hitInfo)
    {
        PlayerEntityNode3 node = _nodes[hitInfo.Item];
        bool hasDamage = hitInfo.HasDamage;
        Vector3 position = hitInfo.Position;
        Quaternion rotation = hitInfo.Rotation;
        var power = node.PowerComponent;

        // HasDamage picks the first power object, otherwise the second. Power's name string is
        // used as the sound event.
        GameObject prefab = hasDamage ? power.GetFirstObject() : power.GetSecondObject();
        PlaceEffect(UsePowerEffect(prefab), position, rotation);
        PlaySound(power.GetName(), hitInfo.Position, hitInfo.Seed);
    }

    void PlaceEffect(GameObject effect, Vector3 position, Quaternion rotation)
    {
        // A null instance from the pool is skipped without error.
        if (effect != null)
        {
            effect.SetActive(true);
            effect.transform.position = position;
            effect.transform.rotation = rotation;
        }
    }

    void PlaySound(string soundEvent, Vector3 position, int percent)
    {
        // A null or empty event skips the sound without taking an audio object from the pool.
        if (string.IsNullOrEmpty(soundEvent) == false)
        {
            // The pooled audio object is positioned at the hit, the Fabric event is posted on it,
            // and then the parameter scaled from the seed is set on that same event and object.
            GameObject audioObject = ObjectPool.Use(1, _audioFactory);
            audioObject.SetActive(true);
            audioObject.transform.position = position;
            Fabric.EventManager.Instance.PostEvent(soundEvent, Fabric.EventAction.PlaySound, null, audioObject);
            SetSoundParameter(soundEvent, ObfuscatedStrings.GetString(1517136441), percent, audioObject);
        }
    }

    GameObject UseWeaponEffect(GameObject prefab)
    {
        // Assign before Use, because _weaponEffectFactory reads _weaponPrefab when the pool calls
        // it. Each Use method below follows the same order for its own field and factory.
        _weaponPrefab = prefab;
        return ObjectPool.Use(_weaponPrefab.name, _weaponEffectFactory);
    }

    GameObject UseArmorEffect(GameObject prefab)
    {
        _armorPrefab = prefab;
        return ObjectPool.Use(_armorPrefab.name, _armorEffectFactory);
    }

    ParticleSystemUpdateBehaviour UseEngineParticles(GameObject prefab)
    {
        // The pool key is the prefab name, so prefabs that share a name share pooled instances.
        _enginePrefab = prefab;
        return ParticlePool.Use(_enginePrefab.name, _engineParticleFactory);
    }

    GameObject UseSensorEffect(GameObject prefab)
    {
        _sensorPrefab = prefab;
        return ObjectPool.Use(_sensorPrefab.name, _sensorEffectFactory);
    }

    GameObject UseShieldEffect(GameObject prefab)
    {
        _shieldPrefab = prefab;
        return ObjectPool.Use(_shieldPrefab.name, _shieldEffectFactory);
    }

    GameObject UseCargoEffect(GameObject prefab)
    {
        _cargoPrefab = prefab;
        return ObjectPool.Use(_cargoPrefab.name, _cargoEffectFactory);
    }

    GameObject UsePowerEffect(GameObject prefab)
    {
        _powerPrefab = prefab;
        return ObjectPool.Use(_powerPrefab.name, _powerEffectFactory);
    }

    GameObject CreateAudioObject()
    {
        return GameObjectPoolExtensions.AddRecycleOnDisableForAudio(ObjectPool);
    }

    ParticleSystemUpdateBehaviour CreateEngineParticles(GameObject prefab)
    {
        // The instance starts inactive and is bound back to the particle pool under its object's
        // name. PlaceEffect activates it when used.
        ParticleSystemUpdateBehaviour particles = ParticlePool.CreateInstance(prefab);
        GameObject particlesObject = particles.gameObject;
        particlesObject.SetActive(false);
        particles.SetPool(ParticlePool, particlesObject.name);
        return particles;
    }

    GameObject CreateShieldEffect()
    {
        // Reads _shieldPrefab at call time, like the lambda factories.
        return GameObjectPoolExtensions.AddRecycleOnDisableForParticles(ObjectPool, _shieldPrefab, true, true);
    }

    GameObject CreatePowerEffect()
    {
        return GameObjectPoolExtensions.AddRecycleOnDisableForParticles(ObjectPool, _powerPrefab, true, true);
    }

    /// <summary>
    /// One factory per effect category, plus audio, fixed at construction.
    /// </summary>
    readonly Func<GameObject> _audioFactory;
    readonly Func<GameObject> _armorEffectFactory;
    readonly Func<ParticleSystemUpdateBehaviour> _engineParticleFactory;
    readonly Func<GameObject> _weaponEffectFactory;
    readonly Func<GameObject> _shieldEffectFactory;
    readonly Func<GameObject> _sensorEffectFactory;
    readonly Func<GameObject> _cargoEffectFactory;
    readonly Func<GameObject> _powerEffectFactory;

    /// <summary>
    /// The prefab most recently chosen per category. Factories build from whatever is stored here
    /// when they run.
    /// </summary>
    GameObject _armorPrefab;
    GameObject _enginePrefab;
    GameObject _weaponPrefab;
    GameObject _shieldPrefab;
    GameObject _sensorPrefab;
    GameObject _cargoPrefab;
    GameObject _powerPrefab;

    ShotFiredObserver _shotFiredObserver;
    /// <summary>
    /// Keyed by the weapon's item descriptor, the same value HitInfo.Item carries to every handler.
    /// </summary>
    Dictionary<ItemDescriptor, PlayerEntityNode3> _nodes = new Dictionary<ItemDescriptor, PlayerEntityNode3>();
}
