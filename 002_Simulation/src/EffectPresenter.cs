/*
 * Shows pooled hit effects and plays sounds at the hit position. Add registers each
 * BattleEntityNode by item descriptor and preloads one pooled instance of each impact prefab. For
 * weapons owned by the local player or an AI, it also subscribes the Show methods to the crew's
 * hit events, and Remove detaches them again. Hits also arrive through the ShotFiredObserver,
 * where OnShotFired picks Show methods by target kind. Each Show method looks up the node, picks a
 * friendly or enemy prefab, takes an instance from the GameObjectPool keyed by prefab name, places
 * it, and plays a sound from a pooled audio source.
 */
using Svelto.Context;
using Svelto.ECS;
using Svelto.IoC;
using System;
using System.Collections.Generic;
using Simulation.Hardware.Weapons;
using UnityEngine;

internal sealed class EffectPresenter : IWaitForFrameworkDestruction, IEngine, INodesEngine, INodeEngine<INode>
{
    /// <summary>
    /// The creator delegates are built once, and each one reads its prefab field when it is
    /// invoked, not when it is created. So the pool builds from whichever prefab the field holds at
    /// that moment.
    /// </summary>
    public EffectPresenter()
    {
        _createAudioSource = CreateAudioSource;
        _createGenericImpact = () =>
        {
            return GameObjectPoolExtensions.AddRecycleOnDisableForParticles(Pool, _genericImpact, true, true);
        };
        _createDefaultImpact = () =>
        {
            return GameObjectPoolExtensions.AddRecycleOnDisableForParticles(Pool, _defaultImpact, true, true);
        };
        _createGroundedImpact = () =>
        {
            return GameObjectPoolExtensions.AddRecycleOnDisableForParticles(Pool, _groundedImpact, true, true);
        };
        _createDirectImpact = CreateDirectImpact;
        _createTowerImpact = () =>
        {
            return GameObjectPoolExtensions.AddRecycleOnDisableForParticles(Pool, _towerImpact, true, true);
        };
        _createShieldImpact = CreateShieldImpact;
    }

    /// <summary>
    /// Hooks OnShotFired into the observer; OnFrameworkDestroyed removes the same handler from this
    /// stored instance.
    /// </summary>
    public EffectPresenter(ShotFiredObserver shotFiredObserver) : this()
    {
        _shotFiredObserver = shotFiredObserver;

        _shotFiredObserver.AddAction<HitInfo>(OnShotFired);
    }

    #region interfaces
    void IWaitForFrameworkDestruction.OnFrameworkDestroyed()
    {
        _shotFiredObserver.RemoveAction<HitInfo>(OnShotFired);
    }
    #endregion

    /// <summary>
    /// Set by injection after construction; the creator delegates and every Show path use it, so
    /// none of them may run before injection.
    /// </summary>
    [Inject]
    internal GameObjectPool Pool { get; private set; }

    public Type[] AcceptedNodes()
    {
        return new Type[]
        {
            typeof(BattleEntityNode)
        };
    }

    public void Add(INode node)
    {
        BattleEntityNode hitImpactFxEntity = node as BattleEntityNode;

        // Keyed by item descriptor: a second node with the same descriptor replaces the first, and
        // both hit paths find nodes through this key.
        _nodes[hitImpactFxEntity.view.itemDescriptor] = hitImpactFxEntity;

        // Crew hit events are followed only for weapons of the local player or an AI. Other
        // registered weapons get effects only through OnShotFired.
        if (hitImpactFxEntity.physics.weaponOwnedByMe ||
            hitImpactFxEntity.physics.ownedByAi)
        {
            Subscribe(hitImpactFxEntity.stats);
        }

        PreallocateImpacts(hitImpactFxEntity, hitImpactFxEntity.physics.IsOnLocalTeam());
    }

    public void Remove(INode node)
    {
        BattleEntityNode hitImpactFxNode = node as BattleEntityNode;

        // Uses the same test as Add, so the six handlers are removed exactly where they were
        // attached.
        if (hitImpactFxNode.physics.weaponOwnedByMe || 
            hitImpactFxNode.physics.ownedByAi)
        {
            Unsubscribe(hitImpactFxNode.stats);
        }
    }


    /// <summary>
    /// Hits whose item has no registered node are ignored. Tower and base hits show both a tower
    /// and a generic effect. A player hit shows a direct effect when HasImpact is set, otherwise a
    /// grounded and a default effect when IsGrounded is set, otherwise only the default effect. Any
    /// other target kind shows a generic effect.
    /// </summary>
    void OnShotFired(ref HitInfo intentStruct)
    {
        ItemDescriptor itemDescriptor = intentStruct.Item;
        BattleEntityNode node;
        if (_nodes.TryGetValue(itemDescriptor, out node) == true)
        {
            switch (intentStruct.TargetKind)
            {
                case TargetType.TeamBase:
                case TargetType.FusionTower:
                    ShowTowerImpact(null, intentStruct);
                    ShowGenericImpact(null, intentStruct);
                    break;
                case TargetType.FusionShield:
                    ShowShieldImpact(null, intentStruct);
                    break;
                case TargetType.Player:
                    if (intentStruct.HasImpact == true)
                    {
                        ShowDirectImpact(null, intentStruct);
                    }
                    else if (intentStruct.IsGrounded == true)
                    {
                        ShowGroundedImpact(null, intentStruct);
                        ShowDefaultImpact(null, intentStruct);
                    }
                    else
                    {
                        ShowDefaultImpact(null, intentStruct);
                    }
                    break;
                default:
                    ShowGenericImpact(null, intentStruct);
                    break;
            }
        }
    }

    /// <summary>
    /// Maps each crew event to a Show method: enemy to default, environment to grounded, ally to
    /// direct, enemy splash to generic, protonium to tower, shield to shield. Unsubscribe must
    /// remove exactly the same pairs.
    /// </summary>
    void Subscribe(Crew hitImpactCapsuleTarget)
    {
        hitImpactCapsuleTarget.GetHitEnemy().subscribers += ShowDefaultImpact;
        hitImpactCapsuleTarget.GetHitEnvironment().subscribers += ShowGroundedImpact;
        hitImpactCapsuleTarget.GetHitAlly().subscribers += ShowDirectImpact;
        hitImpactCapsuleTarget.GetHitEnemySplash().subscribers += ShowGenericImpact;

        hitImpactCapsuleTarget.GetHitProtonium().subscribers += ShowTowerImpact;
        hitImpactCapsuleTarget.GetHitShield().subscribers += ShowShieldImpact;
    }

    void Unsubscribe(Crew hitImpactCapsuleTarget)
    {
        hitImpactCapsuleTarget.GetHitEnemy().subscribers -= ShowDefaultImpact;
        hitImpactCapsuleTarget.GetHitEnvironment().subscribers -= ShowGroundedImpact;
        hitImpactCapsuleTarget.GetHitAlly().subscribers -= ShowDirectImpact;
        hitImpactCapsuleTarget.GetHitEnemySplash().subscribers -= ShowGenericImpact;

        hitImpactCapsuleTarget.GetHitProtonium().subscribers -= ShowTowerImpact;
        hitImpactCapsuleTarget.GetHitShield().subscribers -= ShowShieldImpact;
    }

    /// <summary>
    /// Puts one instance of each impact prefab into the pool under the prefab's name. The tower
    /// prefab is preloaded only in the None and Ranked game modes. Each field is left holding this
    /// node's prefab.
    /// </summary>
    void PreallocateImpacts(BattleEntityNode node, bool hasOwner)
    {
        GameModeType gameMode = PlatformInfo.GetGameMode();
        if (gameMode == GameModeType.None || gameMode == GameModeType.Ranked)
        {
            _towerImpact = hasOwner ? node.camera.GetImpactProtoniumPrefab() : node.camera.GetImpactProtoniumPrefabEnemy();

            Pool.Preallocate(_towerImpact.name, 1, _createTowerImpact);
        }

        // hasOwner comes from IsOnLocalTeam and picks the first variant of each prefab pair. The
        // generic and direct prefabs have no variant.
        if (hasOwner == true)
        {
            _defaultImpact = node.weapons.GetFirstObject();
            _groundedImpact = node.health.GetImpactShieldPrefab();
            _shieldImpact = node.animation.GetFirstObject();
        }
        else
        {
            _defaultImpact = node.weapons.GetSecondObject();
            _groundedImpact = node.health.GetImpactShieldPrefabEnemy();
            _shieldImpact = node.animation.GetSecondObject();
        }

        _genericImpact = node.audio.GetEffectPrefab();
        _directImpact = node.effects.GetImpactSelfPrefab();

        // Each field must be set before its Preallocate call, because the matching creator builds
        // from that field.
        Pool.Preallocate(_defaultImpact.name, 1, _createDefaultImpact);
        Pool.Preallocate(_groundedImpact.name, 1, _createGroundedImpact);
        Pool.Preallocate(_shieldImpact.name, 1, _createShieldImpact);
        Pool.Preallocate(_genericImpact.name, 1, _createGenericImpact);
        Pool.Preallocate(_directImpact.name, 1, _createDirectImpact);
    }

    /// <summary>
    /// Unlike OnShotFired, this indexes _nodes directly, so a hit whose item is not registered
    /// throws KeyNotFoundException. HasDamage picks the first prefab. A penetrating hit plays the
    /// weapons.GetName event. Otherwise HasDamage together with IsCritical plays the
    /// enemy-has-hit-player event, and every other hit plays the footer-text event. Example:
    /// HasDamage true, IsPenetrating false and IsCritical true give the first object and the
    /// enemy-has-hit-player event.
    /// </summary>
    void ShowDefaultImpact(Crew target, HitInfo intentStruct)
    {
        BattleEntityNode capsule = _nodes[intentStruct.Item];

        var isFriendly = intentStruct.HasDamage;

        UnityEngine.GameObject go;

        if (isFriendly)
            go = capsule.weapons.GetFirstObject();
        else
            go = capsule.weapons.GetSecondObject();

        PlaceImpact(UseDefaultImpact(go), intentStruct.Position, intentStruct.Direction);

        if (intentStruct.IsPenetrating == true)
        {
            PlaySound(capsule.weapons.GetName(), intentStruct.Position);
        }
        else
        {
            if (isFriendly == true && intentStruct.IsCritical == true)
            {
                PlaySound(capsule.weapons.GetEnemyHasHitPlayerAudioEvent(), intentStruct.Position);
            }
            else
            {
                PlaySound(capsule.weapons.GetFooterText(), intentStruct.Position);
            }
        }
    }

    /// <summary>
    /// Uses the same friendly or enemy split as the default impact, with the shield-prefab pair
    /// from health; the hit-me sound needs both HasDamage and IsCritical.
    /// </summary>
    void ShowGroundedImpact(Crew target, HitInfo intentStruct)
    {
        BattleEntityNode capsule = _nodes[intentStruct.Item];

        var isFriendly = intentStruct.HasDamage;
        UnityEngine.GameObject go;

        if (isFriendly)
            go = capsule.health.GetImpactShieldPrefab();
        else
            go = capsule.health.GetImpactShieldPrefabEnemy();

        PlaceImpact(UseGroundedImpact(go), intentStruct.Position, intentStruct.Direction);
        
        string sfx;
        if (isFriendly == true && intentStruct.IsCritical == true)
            sfx = capsule.health.GetImpactShieldAudioEventHitMe();
        else
            sfx = capsule.health.GetImpactShieldAudioEvent();
        
        string sfxPath = sfx;
        PlaySound(sfxPath, intentStruct.Position);
    }

    /// <summary>
    /// Has no friendly or enemy variant: it always uses the self-impact prefab and its audio event.
    /// </summary>
    void ShowDirectImpact(Crew target, HitInfo intentStruct)
    {
        BattleEntityNode capsule = _nodes[intentStruct.Item];

        UnityEngine.GameObject go = capsule.effects.GetImpactSelfPrefab();
        PlaceImpact(UseDirectImpact(go), intentStruct.Position, intentStruct.Direction);

        PlaySound(capsule.effects.GetImpactSelfAudioEvent(), intentStruct.Position);
    }

    void ShowGenericImpact(Crew target, HitInfo intentStruct)
    {
        BattleEntityNode capsule = _nodes[intentStruct.Item];

        UnityEngine.GameObject go = capsule.audio.GetEffectPrefab();
        PlaceImpact(UseGenericImpact(go), intentStruct.Position, intentStruct.Direction);

        PlaySound(capsule.audio.GetAudioEvent(), intentStruct.Position);
    }

    /// <summary>
    /// The prefab follows HasDamage, but the sound is the same audio event that ShowGenericImpact
    /// plays.
    /// </summary>
    void ShowTowerImpact(Crew target, HitInfo intentStruct)
    {
        BattleEntityNode capsule = _nodes[intentStruct.Item];

        var isFriendly = intentStruct.HasDamage;

        UnityEngine.GameObject go;

        if (isFriendly)
            go = capsule.camera.GetImpactProtoniumPrefab();
        else
            go = capsule.camera.GetImpactProtoniumPrefabEnemy();

        PlaceImpact(UseTowerImpact(go), intentStruct.Position, intentStruct.Direction);

        PlaySound(capsule.audio.GetAudioEvent(), intentStruct.Position);
    }

    void ShowShieldImpact(Crew target, HitInfo intentStruct)
    {
        BattleEntityNode capsule = _nodes[intentStruct.Item];
        var isFriendly = intentStruct.HasDamage;
        UnityEngine.GameObject go;

        if (isFriendly)
            go = capsule.animation.GetFirstObject();
        else
            go = capsule.animation.GetSecondObject();

        PlaceImpact(UseShieldImpact(go), intentStruct.Position, intentStruct.Direction);
        PlaySound(capsule.animation.GetName(), intentStruct.Position);
    }

    /// <summary>
    /// A null instance is skipped. LookAt toward position plus direction turns the forward axis
    /// along the hit direction, and the object is activated only after it has been moved and
    /// turned.
    /// </summary>
    void PlaceImpact(GameObject modelImpactBase, Vector3 position, Vector3 lookDirection)
    {
        if (modelImpactBase != null)
        {
            modelImpactBase.transform.position = position;
            modelImpactBase.transform.LookAt(modelImpactBase.transform.position + lookDirection);

            modelImpactBase.SetActive(true);
        }
    }

    /// <summary>
    /// Every Use method stores the prefab in its field before calling Pool.Use, because the creator
    /// passed along reads that field. Without this step, a newly built instance could come from an
    /// earlier prefab.
    /// </summary>
    GameObject UseGroundedImpact(GameObject hitModel)
    {
        _groundedImpact = hitModel;
        return Pool.Use(_groundedImpact.name, _createGroundedImpact);
    }

    GameObject UseDefaultImpact(GameObject defaultModel)
    {
        _defaultImpact = defaultModel;
        return Pool.Use(_defaultImpact.name, _createDefaultImpact);
    }

    GameObject UseGenericImpact(GameObject genericModel)
    {
        _genericImpact = genericModel;
        return Pool.Use(_genericImpact.name, _createGenericImpact);
    }

    GameObject UseDirectImpact(GameObject directModel)
    {
        _directImpact = directModel;
        return Pool.Use(_directImpact.name, _createDirectImpact);
    }

    GameObject UseTowerImpact(GameObject towerModel)
    {
        _towerImpact = towerModel;
        return Pool.Use(_towerImpact.name, _createTowerImpact);
    }

    GameObject UseShieldImpact(GameObject shieldModel)
    {
        _shieldImpact = shieldModel;
        return Pool.Use(_shieldImpact.name, _createShieldImpact);
    }

    GameObject CreateAudioSource()
    {
        return GameObjectPoolExtensions.AddRecycleOnDisableForAudio(Pool);
    }

    /// <summary>
    /// Audio sources share pool key 1, apart from the name-keyed impact pools. The object is
    /// activated and moved before the Fabric event is posted on it, so the sound plays at the given
    /// position.
    /// </summary>
    void PlaySound(string path, Vector3 position)
    {
        var sfx = Pool.Use(1, _createAudioSource);
        sfx.SetActive(true);
        sfx.transform.position = position;
        Fabric.EventManager.Instance.PostEvent(path, Fabric.EventAction.PlaySound, null, sfx);
    }

    GameObject CreateDirectImpact()
    {
        return GameObjectPoolExtensions.AddRecycleOnDisableForParticles(Pool, _directImpact, true, true);
    }

    GameObject CreateShieldImpact()
    {
        return GameObjectPoolExtensions.AddRecycleOnDisableForParticles(Pool, _shieldImpact, true, true);
    }

    /// <summary>
    /// Each pool call for a given impact kind gets the same creator instance.
    /// </summary>
    readonly Func<GameObject> _createAudioSource, _createDefaultImpact, _createGroundedImpact, _createDirectImpact, _createGenericImpact, _createTowerImpact, _createShieldImpact;

    GameObject _defaultImpact, _groundedImpact, _directImpact, _genericImpact, _towerImpact, _shieldImpact;
    Dictionary<ItemDescriptor, BattleEntityNode> _nodes = new Dictionary<ItemDescriptor, BattleEntityNode>();

    ShotFiredObserver _shotFiredObserver;
}
