/*
 * Spawns pooled particle and audio effects where weapon hits land. Each added weapon node is
 * stored by its item descriptor and gets one pooled instance per effect prefab, plus one audio
 * instance. For weapons owned locally or with team friendly fire, it also subscribes handlers to
 * that weapon's hit events. Hits reported through the ShotFiredObserver are routed by target kind
 * to the same handlers. Each handler looks up the node, picks a first-person or enemy prefab from
 * entity.HasDamage, takes an instance from the pool, places it at the hit and may post an audio
 * event through Fabric.
 */
using System;
using System.Collections.Generic;
using Fabric;
using Simulation.Hardware.Weapons;
using Svelto.Context;
using Svelto.ECS;
using Svelto.Observer;
using UnityEngine;
using Svelto.IoC;

sealed class HitEffectsEngine : INodesEngine, INodeEngine<INode>, IWaitForFrameworkDestruction {

    /// <summary>
    /// Each factory delegate is created once, so Preallocate and Use always receive the same Func
    /// instances instead of a new delegate per call.
    /// </summary>
    public HitEffectsEngine() {
        _createAudioInstance = CreateHitParticleAndAudioInstance;
        _createPlayerHit = CreatePlayerHitGameObject;
        _createPlayerBotHit = CreatePlayerBotHitGameObject;
        _createSelfHit = CreateSelfHitGameObject;
        _createBasePillarHit = CreateBasePillarHitGameObject;
        _createFusionShieldHit = CreateFusionShieldGameObject;
        _createPlayerTurretHit = CreatePlayerTurretHitGameObject;
    }

    public HitEffectsEngine(ShotFiredObserver observerRepository) : this() {
        _observerRepository = observerRepository;
        // Routes every hit reported by the observer to OnDamageApplied, on top of the per-weapon
        // event subscriptions.
        _observerRepository.AddAction(new ObserverAction<HitInfo>(OnDamageApplied));
    }

    public void OnFrameworkDestroyed() {
        _observerRepository.RemoveAction(new ObserverAction<HitInfo>(OnDamageApplied));
    }

    [Inject]
    internal GameObjectPool Pool {
        get
        {
            return _pool;
        }
        private set
        {
            _pool = value;
        }
    }
    public Type[] AcceptedNodes()
    {
        return new[] { typeof(ComponentsNode) };
    }
    /// <summary>
    /// The indexer assignment means a later node with the same item descriptor replaces the earlier
    /// one in the lookup.
    /// </summary>
    public void Add(INode node) {
        var weaponGameObjectNode = node as ComponentsNode;
        _weaponGameObjects[weaponGameObjectNode.Movement.itemDescriptor] = weaponGameObjectNode;
        CreateGameObjectPools(weaponGameObjectNode, weaponGameObjectNode.ItemStorage.IsFirstPerson());

        // An enemy hit triggers three handlers (player, bot and turret effects), while an ally hit
        // triggers only the player-hit effect.
        if (weaponGameObjectNode.ItemStorage.weaponOwnedByMe || weaponGameObjectNode.ItemStorage.HasTeamFriendlyFire()) {
            Crew damageContributionComponent = weaponGameObjectNode.Shield;

            damageContributionComponent.GetHitEnemy().subscribers += OnPlayerHit;
            damageContributionComponent.GetHitAlly().subscribers += OnPlayerHit;
            damageContributionComponent.GetHitEnemy().subscribers += OnPlayerBotHit;
            damageContributionComponent.GetHitSelf().subscribers += OnSelfHit;
            damageContributionComponent.GetHitProtonium().subscribers += OnBasePillarHit;
            damageContributionComponent.GetHitFusionShield().subscribers += OnFusionShieldHit;
            damageContributionComponent.GetHitEnemy().subscribers += OnPlayerTurretHit;
        }
    }

    public void Remove(INode node) {
        var weaponGameObjectNode = node as ComponentsNode;

        // Uses the same ownership and friendly-fire test as Add, so the handlers removed are
        // exactly those that were added.
        if (weaponGameObjectNode.ItemStorage.weaponOwnedByMe || weaponGameObjectNode.ItemStorage.HasTeamFriendlyFire()) {
            Crew damageContributionComponent = weaponGameObjectNode.Shield;

            damageContributionComponent.GetHitEnemy().subscribers -= OnPlayerHit;
            damageContributionComponent.GetHitAlly().subscribers -= OnPlayerHit;
            damageContributionComponent.GetHitEnemy().subscribers -= OnPlayerBotHit;
            damageContributionComponent.GetHitSelf().subscribers -= OnSelfHit;
            damageContributionComponent.GetHitProtonium().subscribers -= OnBasePillarHit;
            damageContributionComponent.GetHitFusionShield().subscribers -= OnFusionShieldHit;
            damageContributionComponent.GetHitEnemy().subscribers -= OnPlayerTurretHit;
        }
    }
    /// <summary>
    /// Hits from weapons with no registered node are ignored. For a Player target, HasImpact gives
    /// only the self-hit effect; otherwise it gives the player-hit effect plus the bot effect if
    /// friendly or the turret effect if not. Environment gets the player-hit effect only;
    /// FusionShield adds the shield effect; TeamBase and FusionTower add the base-pillar effect;
    /// other kinds get nothing.
    /// </summary>
    void OnDamageApplied( ref HitInfo damage) {
        ItemDescriptor weapon = damage.Item;

        if (_weaponGameObjects.ContainsKey(weapon)) {
            switch(damage.TargetKind) {
                case TargetType.Player:
                    if (damage.HasImpact) {
                        OnSelfHit(null, damage);
                    }
                    else {
                        OnPlayerHit(null, damage);
                        if (damage.IsFriendly)
                            OnPlayerBotHit(null, damage);
                        else OnPlayerTurretHit(null, damage);
                    }
                break;
                case TargetType.Environment:
                    OnPlayerHit(null, damage);
                break;
                case TargetType.FusionShield:
                    OnPlayerHit(null, damage);
                    OnFusionShieldHit(null, damage);
                break;
                case TargetType.TeamBase:
                case TargetType.FusionTower:
                    OnPlayerHit(null, damage);
                    OnBasePillarHit(null, damage);
                break;
            }
        }
    }

    void CreateGameObjectPools(ComponentsNode weaponGameObjectNode, bool firstPerson) {
        GameModeType gameModeType = PlatformInfo.GetGameMode();

        // The base-pillar prefab is preallocated only in Tutorial or Ranked mode. In other modes
        // its pool is first filled when OnBasePillarHit calls Pool.Use.
        if (gameModeType == GameModeType.Tutorial || gameModeType == GameModeType.Ranked)
        {
            _basePillarHit = firstPerson ? weaponGameObjectNode.Stats.GetImpactProtoniumPrefab() : weaponGameObjectNode.Stats.GetImpactProtoniumPrefabEnemy();
            Pool.Preallocate(_basePillarHit.name, 1, _createBasePillarHit);
        }
        
        // First-person weapons use the first or own-side prefabs; others use the second or enemy
        // variants.
        if (firstPerson)
        {
            _playerHit = weaponGameObjectNode.Animation.GetFirstObject();
            _playerBotHit = weaponGameObjectNode.Audio.GetImpactShieldPrefab();
            _fusionShieldHit = weaponGameObjectNode.Input.GetFirstObject();
            _playerTurretHit = weaponGameObjectNode.Network.GetFirstObject();
        }
        else
        {
            _playerHit = weaponGameObjectNode.Animation.GetSecondObject();
            _playerBotHit = weaponGameObjectNode.Audio.GetImpactShieldPrefabEnemy();
            _fusionShieldHit = weaponGameObjectNode.Input.GetSecondObject();
            _playerTurretHit = weaponGameObjectNode.Network.GetSecondObject();
        }
        
        _selfHit = weaponGameObjectNode.Inventory.GetImpactSelfPrefab();
        
        // Pools are keyed by prefab name with one instance each. The factories read the prefab
        // fields, so those fields must be assigned before these calls.
        Pool.Preallocate(_playerHit.name, 1, _createPlayerHit);
        Pool.Preallocate(_playerBotHit.name, 1, _createPlayerBotHit);
        Pool.Preallocate(_fusionShieldHit.name, 1, _createFusionShieldHit);
        Pool.Preallocate(_playerTurretHit.name, 1, _createPlayerTurretHit);
        Pool.Preallocate(_selfHit.name, 1, _createSelfHit);
        // The audio pool uses the int key 1, which is separate from the name-keyed particle pools.
        Pool.Preallocate(1, 1, _createAudioInstance);
    }

    /// <summary>
    /// Audio choice: a penetrating hit uses GetName; otherwise a first-person critical hit uses the
    /// enemy-has-hit-player event; anything else uses GetFooterText.
    /// </summary>
    void OnPlayerHit(Crew component, HitInfo entity) {
        var weaponGameObjectNode = _weaponGameObjects[entity.Item];
        var firstPerson = entity.HasDamage;
        GameObject hitInstance;
        if (firstPerson) {
            hitInstance = weaponGameObjectNode.Animation.GetFirstObject();
        }
        else {
            hitInstance = weaponGameObjectNode.Animation.GetSecondObject();
        }
        SetupHitParticleEffect(SpawnEffectPlayerHitRecycling(hitInstance), entity.Position, entity.Rotation);
        if (entity.IsPenetrating) {
            SpawnAudioInstance(weaponGameObjectNode.Animation.GetName(), entity.Position);
        }
        else if (firstPerson && entity.IsCritical) {
            SpawnAudioInstance(weaponGameObjectNode.Animation.GetEnemyHasHitPlayerAudioEvent(), entity.Position);
        }
        else {
            SpawnAudioInstance(weaponGameObjectNode.Animation.GetFooterText(), entity.Position);
        }
    }

    /// <summary>
    /// Audio choice: a first-person critical hit uses the hit-me shield event; everything else uses
    /// the plain shield event.
    /// </summary>
    void OnPlayerBotHit(Crew component, HitInfo entity) {
        var weaponGameObjectNode = _weaponGameObjects[entity.Item];
        var firstPerson = entity.HasDamage;
        GameObject hitInstance;
        if (firstPerson) {
            hitInstance = weaponGameObjectNode.Audio.GetImpactShieldPrefab();
        }
        else
            hitInstance = weaponGameObjectNode.Audio.GetImpactShieldPrefabEnemy();

        var hitEffect = SpawnEffectPlayerBotHitRecycling(hitInstance);
        SetupHitParticleEffect(hitEffect, entity.Position, entity.Rotation);
        string audioName;
        if (firstPerson && entity.IsCritical) {
            audioName = weaponGameObjectNode.Audio.GetImpactShieldAudioEventHitMe();
        }
        else {
            audioName = weaponGameObjectNode.Audio.GetImpactShieldAudioEvent();
        }
        SpawnAudioInstance(audioName, entity.Position);
    }

    /// <summary>
    /// Uses one prefab and one audio event whatever the view.
    /// </summary>
    void OnSelfHit(Crew component, HitInfo entity) {
        var weaponGameObjectNode = _weaponGameObjects[entity.Item];

        GameObject hitInstance = weaponGameObjectNode.Inventory.GetImpactSelfPrefab();
        SetupHitParticleEffect(SpawnEffectSelfHitRecycling(hitInstance), entity.Position, entity.Rotation);
        string audioName = weaponGameObjectNode.Inventory.GetImpactSelfAudioEvent();
        SpawnAudioInstance(audioName, entity.Position);
    }

    /// <summary>
    /// Spawns only a particle effect; no audio is posted.
    /// </summary>
    void OnBasePillarHit(Crew component, HitInfo entity)
    {
        var weaponGameObjectNode = _weaponGameObjects[entity.Item];
        var firstPerson = entity.HasDamage;
        GameObject hitInstance;
        if (firstPerson) {
            hitInstance = weaponGameObjectNode.Stats.GetImpactProtoniumPrefab();
        }
        else {
            hitInstance = weaponGameObjectNode.Stats.GetImpactProtoniumPrefabEnemy();
        }
        SetupHitParticleEffect(SpawnEffectBasePillarHitRecycling(hitInstance), entity.Position, entity.Rotation);
    }

    void OnFusionShieldHit(Crew component, HitInfo entity)
    {
        var weaponGameObjectNode = _weaponGameObjects[entity.Item];
        var firstPerson = entity.HasDamage;
        var hitInstance = firstPerson ? weaponGameObjectNode.Input.GetFirstObject() : weaponGameObjectNode.Input.GetSecondObject();
        
        SetupHitParticleEffect(SpawnEffectFusionShieldHitRecycling(hitInstance), entity.Position, entity.Rotation);
        SpawnAudioInstance(weaponGameObjectNode.Input.GetName(), entity.Position);
    }

    /// <summary>
    /// Spawns only a particle effect; no audio is posted.
    /// </summary>
    void OnPlayerTurretHit(Crew component, HitInfo entity) {
        var weaponGameObjectNode = _weaponGameObjects[entity.Item];
        var firstPerson = entity.HasDamage;
        GameObject hitInstance;
        if (firstPerson) {
            hitInstance = weaponGameObjectNode.Network.GetFirstObject();
        }
        else {
            hitInstance = weaponGameObjectNode.Network.GetSecondObject();
        }
        SetupHitParticleEffect(SpawnEffectTurretHitRecycling(hitInstance), entity.Position, entity.Rotation);
    }
    
    /// <summary>
    /// A null instance from the pool is skipped instead of being activated and placed.
    /// </summary>
    void SetupHitParticleEffect(GameObject hitInstance, Vector3 position, Quaternion rotation) {
        if (hitInstance != null) {
            hitInstance.SetActive(true);

            hitInstance.transform.position = position;
            hitInstance.transform.rotation = rotation;
        }
    }

    /// <summary>
    /// A null or empty event name spawns nothing. Otherwise a pooled audio object is placed at the
    /// hit and PlaySound is posted on it.
    /// </summary>
    void SpawnAudioInstance(string name, Vector3 position) {
        if (!string.IsNullOrEmpty(name)) {
            GameObject soundInstance = Pool.Use(1, _createAudioInstance);
            soundInstance.SetActive(true);
            soundInstance.transform.position = position;
            EventManager.Instance.PostEvent(name, EventAction.PlaySound, null, soundInstance);
        }
    }

    /// <summary>
    /// Each Spawn method sets the shared prefab field first, because the matching Create factory
    /// reads it when the pool has no free instance under that name.
    /// </summary>
    GameObject SpawnEffectPlayerBotHitRecycling(GameObject originalObject) {
        _playerBotHit = originalObject;
        return Pool.Use(_playerBotHit.name, _createPlayerBotHit);
    }

    GameObject SpawnEffectPlayerHitRecycling(GameObject originalObject) {
        _playerHit = originalObject;
        return Pool.Use(_playerHit.name, _createPlayerHit);
    }

    GameObject SpawnEffectSelfHitRecycling(GameObject originalObject) {
        _selfHit = originalObject;
        return Pool.Use(_selfHit.name, _createSelfHit);
    }

    GameObject SpawnEffectBasePillarHitRecycling(GameObject originalObject) {
        _basePillarHit = originalObject;
        return Pool.Use(_basePillarHit.name, _createBasePillarHit);
    }

    GameObject SpawnEffectFusionShieldHitRecycling(GameObject originalObject)
    {
        _fusionShieldHit = originalObject;
        return Pool.Use(_fusionShieldHit.name, _createFusionShieldHit);
    }

    GameObject SpawnEffectTurretHitRecycling(GameObject originalObject) {
        _playerTurretHit = originalObject;
        return Pool.Use(_playerTurretHit.name, _createPlayerTurretHit);
    }

    /// <summary>
    /// These factories are called by the pool to make new instances, each from the prefab field
    /// currently set.
    /// </summary>
    GameObject CreateHitParticleAndAudioInstance() {
        return Pool.AddRecycleOnDisableForAudio();
    }

    GameObject CreatePlayerHitGameObject() {
        return Pool.AddRecycleOnDisableForParticles(_playerHit, true, true);
    }

    GameObject CreatePlayerBotHitGameObject() {
        return Pool.AddRecycleOnDisableForParticles(_playerBotHit, true, true);
    }

    GameObject CreateSelfHitGameObject() {
        return Pool.AddRecycleOnDisableForParticles(_selfHit, true, true);
    }

    GameObject CreateBasePillarHitGameObject() {
        return Pool.AddRecycleOnDisableForParticles(_basePillarHit, true, true);
    }

    GameObject CreateFusionShieldGameObject()
    {
        return Pool.AddRecycleOnDisableForParticles(_fusionShieldHit, true, true);
    }

    GameObject CreatePlayerTurretHitGameObject() {
        return Pool.AddRecycleOnDisableForParticles(_playerTurretHit, true, true);
    }

    private readonly Func<GameObject> _createAudioInstance;

    private readonly Func<GameObject> _createPlayerHit;

    private readonly Func<GameObject> _createPlayerBotHit;

    private readonly Func<GameObject> _createSelfHit;

    private readonly Func<GameObject> _createBasePillarHit;

    private readonly Func<GameObject> _createFusionShieldHit;

    private readonly Func<GameObject> _createPlayerTurretHit;

    /// <summary>
    /// Current prefab for each effect kind, written by CreateGameObjectPools and the Spawn methods,
    /// and read by the Create factories.
    /// </summary>
    private GameObject _playerHit;

    private GameObject _playerBotHit;

    private GameObject _selfHit;

    private GameObject _basePillarHit;

    private GameObject _fusionShieldHit;

    private GameObject _playerTurretHit;

    private ShotFiredObserver _observerRepository;

    private GameObjectPool _pool;

    /// <summary>
    /// Weapon nodes by item descriptor; every hit handler indexes into this and throws for unknown
    /// descriptors.
    /// </summary>
    private Dictionary<ItemDescriptor, ComponentsNode> _weaponGameObjects = new Dictionary<ItemDescriptor, ComponentsNode>();
}
