/*
 * Spawns pooled visual and audio effects for weapon hits and deaths. Each ctc node is stored by
 * item descriptor and its effect prefabs are preallocated in the pool in team variants. For
 * weapons owned by the local player or an AI, its six hit events are subscribed to spawn methods.
 * Death notices from ShotFiredObserver are routed by target kind to the same methods. Each spawn
 * picks prefabs by the damage flag, takes pooled instances, places them at the hit pose and posts
 * a sound when visible.
 */
using System;
using System.Collections.Generic;
using Mothership;
using Simulation;
using Simulation.Hardware.Weapons;
using UnityEngine;
using Svelto.ECS;
using Svelto.IoC;
using Svelto.Observer;
using Svelto.Context;

/// <summary>
/// Engine that handles graphical effects for death events.
/// </summary>
sealed class WeaponEffectsEngine2 : IWaitForFrameworkDestruction, IEngine, INodesEngine, INodeEngine<INode>
{
    /// <summary>
    /// Pool is read only inside the factory lambdas, so it can be injected after construction as
    /// long as it is set before nodes arrive.
    /// </summary>
    [Inject]
    internal GameObjectPool Pool { get; private set; }

    /// <summary>
    /// Factories the pool calls when it must create an instance; each reads its prefab field at
    /// call time, not at construction.
    /// </summary>
    readonly System.Func<GameObject> audioEffect;
    readonly System.Func<GameObject> burningEffect;
    readonly System.Func<GameObject> warpEffect;
    readonly System.Func<GameObject> blastingEffect;
    readonly System.Func<GameObject> structureExplosion;
    readonly System.Func<GameObject> damageEffect;
    readonly System.Func<GameObject> fusionShieldEffect;
    readonly System.Func<GameObject> bloodEffect;

    /// <summary>
    /// Last prefab chosen for each effect, shared with the factories; PrepareObjectPoolFor and the
    /// Use* methods overwrite these.
    /// </summary>
    GameObject burningEffectPrefab;
    GameObject warpEffectPrefab;
    GameObject blastingEffectPrefab;
    GameObject explosionPrefab;
    GameObject damageEffectPrefab;
    GameObject fusionShieldDamageEffectPrefab;
    GameObject bloodEffectPrefab;

    /// <summary>
    /// Set only by the observer-taking constructor, which subscribes HandleDeath;
    /// OnFrameworkDestroyed removes that subscription.
    /// </summary>
    ShotFiredObserver _observer;

    /// <summary>
    /// One node per item descriptor. HandleDeath skips items not in this map, but the spawn methods
    /// index it directly and throw KeyNotFoundException for unknown items.
    /// </summary>
    Dictionary<ItemDescriptor, ctc> _nodes = new Dictionary<ItemDescriptor, ctc>();

    public WeaponEffectsEngine2()
    {
        audioEffect = () => Pool.AddRecycleOnDisableForAudio();
        structureExplosion = () => Pool.AddRecycleOnDisableForParticles(explosionPrefab, true, true);
        burningEffect = () => Pool.AddRecycleOnDisableForParticles(burningEffectPrefab, true, true);
        warpEffect = () => Pool.AddRecycleOnDisableForParticles(warpEffectPrefab, true, true);
        blastingEffect = () => Pool.AddRecycleOnDisableForParticles(blastingEffectPrefab, true, true);
        damageEffect = () => Pool.AddRecycleOnDisableForParticles(damageEffectPrefab, true, true);
        fusionShieldEffect = () => Pool.AddRecycleOnDisableForParticles(fusionShieldDamageEffectPrefab, true, true);
        bloodEffect = () => Pool.AddRecycleOnDisableForParticles(bloodEffectPrefab, true, true);
    }

    /// <summary>
    /// Chains to the parameterless constructor so the factories exist before HandleDeath can run.
    /// </summary>
    public WeaponEffectsEngine2(ShotFiredObserver observer) : this ()
    {
        _observer = observer;
        _observer.AddAction(HandleDeath);
    }

    void IWaitForFrameworkDestruction.OnFrameworkDestroyed()
    {
        _observer.RemoveAction(HandleDeath);
    }

    /// <summary>
    /// Player deaths go to blasting when HasImpact, else warp when IsGrounded, else burning.
    /// Environment, FusionShield and TeamBase or FusionTower go to their own methods, and other
    /// target kinds spawn nothing.
    /// </summary>
    void HandleDeath(ref HitInfo data)
    {
        var key = data.Item;
        if (_nodes.ContainsKey(key))
        {
            switch (data.TargetKind)
            {
                case TargetType.Player:
                    if (data.HasImpact)
                    {
                        SpawnBlastingDeath(null, data);
                    }
                    else if (data.IsGrounded)
                    {
                        SpawnWarpInDeath(null, data);
                    }
                    else
                    {
                        SpawnBurningDeath(null, data);
                    }
                    break;
                case TargetType.Environment:
                    SpawnStructureDeath(null, data);
                    break;
                case TargetType.FusionShield:
                    SpawnFusionShieldDeath(null, data);
                    break;
                case TargetType.TeamBase:
                case TargetType.FusionTower:
                    SpawnTowerOrBaseDeath(null, data);
                    break;
            }
        }
    }

    public System.Type[] AcceptedNodes()
    {
        return new[] { typeof(ctc) };
    }

    public void Add(INode node)
    {
        var onDeathNode = node as ctc;

        // A second node with the same item descriptor replaces the first.
        _nodes[onDeathNode.aexj.itemDescriptor] = onDeathNode;

        // The local-team flag selects friendly or enemy prefab variants for preallocation.
        var isBlue = onDeathNode.aexh.IsOnLocalTeam();

        PrepareObjectPoolFor(onDeathNode, isBlue);

        // Only weapons owned by the local player or an AI subscribe. Enemy hit maps to burning,
        // environment to warp, ally to blasting, enemy splash to structure, protonium to tower or
        // base, and shield to fusion shield.
        if (onDeathNode.aexh.weaponOwnedByMe || onDeathNode.aexh.ownedByAi)
        {
            var eventSender = onDeathNode.aexi;

            eventSender.GetHitEnemy().subscribers += SpawnBurningDeath;
            eventSender.GetHitEnvironment().subscribers += SpawnWarpInDeath;
            eventSender.GetHitAlly().subscribers += SpawnBlastingDeath;
            eventSender.GetHitEnemySplash().subscribers += SpawnStructureDeath;
            eventSender.GetHitProtonium().subscribers += SpawnTowerOrBaseDeath;
            eventSender.GetHitShield().subscribers += SpawnFusionShieldDeath;
        }
    }

    public void Remove(INode node)
    {
        var onDeathNode = node as ctc;

        // Uses the same ownership check as Add so that exactly the subscriptions made there are
        // removed.
        if (onDeathNode.aexh.weaponOwnedByMe || onDeathNode.aexh.ownedByAi)
        {
            var eventSender = onDeathNode.aexi;

            eventSender.GetHitEnemy().subscribers -= SpawnBurningDeath;
            eventSender.GetHitEnvironment().subscribers -= SpawnWarpInDeath;
            eventSender.GetHitAlly().subscribers -= SpawnBlastingDeath;
            eventSender.GetHitEnemySplash().subscribers -= SpawnStructureDeath;
            eventSender.GetHitProtonium().subscribers -= SpawnTowerOrBaseDeath;
            eventSender.GetHitShield().subscribers -= SpawnFusionShieldDeath;
        }
    }

    void PrepareObjectPoolFor(ctc node, bool isBlue)
    {
        var mode = PlatformInfo.GetGameMode();

        // Damage effects are preallocated only in these two modes, and only two of them; the other
        // effects get 20 each.
        if (mode == GameModeType.FREE_MODE || mode == GameModeType.Ranked)
        {
            damageEffectPrefab = isBlue ? node.aexo.GetImpactProtoniumPrefab() : node.aexo.GetImpactProtoniumPrefabEnemy();

            Pool.Preallocate(damageEffectPrefab.name, 2, damageEffect);
        }

        if (isBlue)
        {
            burningEffectPrefab = node.aexk.GetFirstObject();
            warpEffectPrefab = node.aexl.GetImpactShieldPrefab();
            fusionShieldDamageEffectPrefab = node.aexp.GetFirstObject();
            bloodEffectPrefab = node.aexq.GetBloodEffectPrefab();
        }
        else
        {
            burningEffectPrefab = node.aexk.GetSecondObject();
            warpEffectPrefab = node.aexl.GetImpactShieldPrefabEnemy();
            fusionShieldDamageEffectPrefab = node.aexp.GetSecondObject();
            bloodEffectPrefab = node.aexq.GetEffectPrefab();
        }

        // Explosion and blasting prefabs have no team variant.
        explosionPrefab = node.aexn.GetEffectPrefab();
        blastingEffectPrefab = node.aexm.GetImpactSelfPrefab();

        // The prefab fields are assigned before these calls because the factory passed with each
        // name reads that field when the pool creates instances.
        Pool.Preallocate(burningEffectPrefab.name, 20, burningEffect);
        Pool.Preallocate(warpEffectPrefab.name, 20, warpEffect);
        Pool.Preallocate(fusionShieldDamageEffectPrefab.name, 20, fusionShieldEffect);
        Pool.Preallocate(explosionPrefab.name, 20, structureExplosion);
        Pool.Preallocate(blastingEffectPrefab.name, 20, blastingEffect);
        Pool.Preallocate(bloodEffectPrefab.name, 20, bloodEffect);

        // The audio pool is identified by the integer 1, the same key SpawnDeathAudio uses.
        Pool.Preallocate(1, 20, audioEffect);
    }

    /// <summary>
    /// Always uses the self-impact prefab and the non-blood effect prefab, whatever the damage
    /// flag; the sender argument is unused in every spawn method.
    /// </summary>
    void SpawnBlastingDeath(Crew sender, HitInfo data)
    {
        var node = _nodes[data.Item];

        var go = node.aexm.GetImpactSelfPrefab();
        var blood = node.aexq.GetEffectPrefab();

        var go1 = UseBlastingEffect(go);
        var go2 = UseBloodEffect(blood);

        PositionAndActivateTwoGameObjects(go1, go2, data.Position, data.Rotation);

        if (data.IsVisible) SpawnDeathAudio(node.aexm.GetImpactSelfAudioEvent(), data.Position); //spawn a transient explosion sound
    }

    /// <summary>
    /// The explosion prefab is fixed, and only the blood variant depends on HasDamage.
    /// </summary>
    void SpawnStructureDeath(Crew sender, HitInfo data)
    {
        var node = _nodes[data.Item];
        var hasDamage = data.HasDamage;

        var useExplosion = node.aexn.GetEffectPrefab();
        var blood = hasDamage
            ? node.aexq.GetBloodEffectPrefab()
            : node.aexq.GetEffectPrefab();

        var go1 = UseStructureExplosion(useExplosion);
        var go2 = UseBloodEffect(blood);

        PositionAndActivateTwoGameObjects(go1, go2, data.Position, data.Rotation);

        if (data.IsVisible) SpawnDeathAudio(node.aexn.GetAudioEvent(), data.Position); //spawn a transient explosion sound
    }

    /// <summary>
    /// Damaged hits take the first shield object and undamaged hits the second, matching the blood
    /// choice.
    /// </summary>
    void SpawnFusionShieldDeath(Crew sender, HitInfo data)
    {
        var components = _nodes[data.Item];
        var hasDamage = data.HasDamage;

        var shieldEffect = hasDamage
            ? components.aexp.GetFirstObject()
            : components.aexp.GetSecondObject();

        var blood = hasDamage
            ? components.aexq.GetBloodEffectPrefab()
            : components.aexq.GetEffectPrefab();

        var go1 = UseFusionShieldEffect(shieldEffect);
        var go2 = UseBloodEffect(blood);

        PositionAndActivateTwoGameObjects(go1, go2, data.Position, data.Rotation);

        if (data.IsVisible) SpawnDeathAudio(components.aexp.GetName(), data.Position); //spawn a transient explosion sound
    }

    /// <summary>
    /// Here the damage flag, not the team, chooses between the two protonium prefabs, and no audio
    /// is posted.
    /// </summary>
    void SpawnTowerOrBaseDeath(Crew sender, HitInfo data)
    {
        var node = _nodes[data.Item];
        var hasDamage = data.HasDamage;

        var useExplosion = hasDamage
            ? node.aexo.GetImpactProtoniumPrefab()
            : node.aexo.GetImpactProtoniumPrefabEnemy();

        var blood = hasDamage
            ? node.aexq.GetBloodEffectPrefab()
            : node.aexq.GetEffectPrefab();

        var go1 = UseDamageEffect(useExplosion);
        var go2 = UseBloodEffect(blood);

        PositionAndActivateTwoGameObjects(go1, go2, data.Position, data.Rotation);
    }

    /// <summary>
    /// A damaged critical hit uses the hit-me audio event; any other visible hit uses the default
    /// impact event.
    /// </summary>
    void SpawnWarpInDeath(Crew sender, HitInfo data)
    {
        var node = _nodes[data.Item];
        var hasDamage = data.HasDamage;

        var warpChargeEffect = hasDamage
            ? node.aexl.GetImpactShieldPrefab()
            : node.aexl.GetImpactShieldPrefabEnemy();

        var blood = hasDamage
            ? node.aexq.GetBloodEffectPrefab()
            : node.aexq.GetEffectPrefab();

        var gameObject = UseWarpEffect(warpChargeEffect);
        var go = UseBloodEffect(blood);

        PositionAndActivateTwoGameObjects(gameObject, go, data.Position, data.Rotation);

        if (data.IsVisible)
        {
            var audioEvent = hasDamage && data.IsCritical
                ? node.aexl.GetImpactShieldAudioEventHitMe()
                : node.aexl.GetImpactShieldAudioEvent();

            SpawnDeathAudio(audioEvent, data.Position);
        }
    }

    /// <summary>
    /// Audio priority: penetrating hits first, then damaged critical hits, otherwise the default
    /// event.
    /// </summary>
    void SpawnBurningDeath(Crew sender, HitInfo data)
    {
        var node = _nodes[data.Item];
        var hasDamage = data.HasDamage;

        var go1 = hasDamage
            ? node.aexk.GetFirstObject()
            : node.aexk.GetSecondObject();

        var go2 = hasDamage
            ? node.aexq.GetBloodEffectPrefab()
            : node.aexq.GetEffectPrefab();

        var burning = UseBurningEffect(go1);
        var go = UseBloodEffect(go2);

        PositionAndActivateTwoGameObjects(burning, go, data.Position, data.Rotation);

        if (data.IsVisible)
        {
            if (data.IsPenetrating)
                SpawnDeathAudio(node.aexk.GetName(), data.Position);
            else if (hasDamage && data.IsCritical)
                SpawnDeathAudio(node.aexk.GetEnemyHasHitPlayerAudioEvent(), data.Position);
            else
                SpawnDeathAudio(node.aexk.GetFooterText(), data.Position);
        }
    }

    /// <summary>
    /// Null or empty event names post nothing. The pooled object is activated and moved before
    /// posting, so the sound is attached to an object at the hit position.
    /// </summary>
    void SpawnDeathAudio(string audioEvent, Vector3 position)
    {
        if (!string.IsNullOrEmpty(audioEvent))
        {
            var go = Pool.Use(1, audioEffect);

            go.SetActive(true);
            go.transform.position = position;

            Fabric.EventManager.Instance.PostEvent(audioEvent, Fabric.EventAction.PlaySound, null, go);
        }
    }

    /// <summary>
    /// Each object is optional; a null one is skipped and the other is still placed.
    /// </summary>
    void PositionAndActivateTwoGameObjects(GameObject go, GameObject go2, Vector3 position, Quaternion rotation)
    {
        if (go != null)
        {
            go.SetActive(true);
            go.transform.position = position;
            go.transform.rotation = rotation;
        }

        if (go2 != null)
        {
            go2.SetActive(true);
            go2.transform.position = position;
            go2.transform.rotation = rotation;
        }
    }

    /// <summary>
    /// Each Use* method writes its prefab field before Pool.Use, so if the pool must create an
    /// instance the factory builds this prefab; this also replaces the prefab chosen during
    /// preallocation.
    /// </summary>
    GameObject UseWarpEffect(GameObject prefab)
    {
        warpEffectPrefab = prefab;

        return Pool.Use(warpEffectPrefab.name, warpEffect);
    }

    GameObject UseBurningEffect(GameObject prefab)
    {
        burningEffectPrefab = prefab;

        return Pool.Use(burningEffectPrefab.name, burningEffect);
    }

    GameObject UseStructureExplosion(GameObject prefab)
    {
        explosionPrefab = prefab;

        return Pool.Use(explosionPrefab.name, structureExplosion);
    }

    GameObject UseBlastingEffect(GameObject prefab)
    {
        blastingEffectPrefab = prefab;

        return Pool.Use(blastingEffectPrefab.name, blastingEffect);
    }

    GameObject UseDamageEffect(GameObject prefab)
    {
        damageEffectPrefab = prefab;

        return Pool.Use(damageEffectPrefab.name, damageEffect);
    }

    GameObject UseFusionShieldEffect(GameObject prefab)
    {
        fusionShieldDamageEffectPrefab = prefab;

        return Pool.Use(fusionShieldDamageEffectPrefab.name, fusionShieldEffect);
    }

    /// <summary>
    /// Called by every spawn method, so bloodEffectPrefab ends up as whichever variant the latest
    /// spawn chose.
    /// </summary>
    GameObject UseBloodEffect(GameObject prefab)
    {
        bloodEffectPrefab = prefab;

        return Pool.Use(bloodEffectPrefab.name, bloodEffect);
    }
}
