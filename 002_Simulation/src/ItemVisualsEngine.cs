using System;
using System.Collections.Generic;

using Svelto.Context;
using Svelto.Observer;

using Simulation.Hardware.Weapons;
using UnityEngine;

internal sealed class ItemVisualsEngine : IWaitForFrameworkDestruction, Svelto.ECS.IEngine, Svelto.ECS.INodesEngine, Svelto.ECS.INodeEngine<Svelto.ECS.INode>
{
    private readonly Func<GameObject> audioFactory;
    private readonly Func<GameObject> playerHitFactory;
    private readonly Func<GameObject> groundHitFactory;
    private readonly Func<GameObject> impactHitFactory;
    private readonly Func<GameObject> environmentHitFactory;
    private readonly Func<GameObject> baseHitFactory;
    private readonly Func<GameObject> shieldHitFactory;

    private GameObject playerHitPrefab;
    private GameObject groundHitPrefab;
    private GameObject impactHitPrefab;
    private GameObject environmentHitPrefab;
    private GameObject baseHitPrefab;
    private GameObject shieldHitPrefab;

    private ShotFiredObserver shotFiredObserver;
    private Dictionary<ItemDescriptor, PlayerEntityNode2> nodesByItem = new Dictionary<ItemDescriptor, PlayerEntityNode2>();

    public ItemVisualsEngine()
    {
        audioFactory = () => GameObjectPoolExtensions.AddRecycleOnDisableForAudio(Pool);
        playerHitFactory = () => GameObjectPoolExtensions.AddRecycleOnDisableForParticles(Pool, playerHitPrefab, true, true);
        groundHitFactory = () => GameObjectPoolExtensions.AddRecycleOnDisableForParticles(Pool, groundHitPrefab, true, true);
        impactHitFactory = () => GameObjectPoolExtensions.AddRecycleOnDisableForParticles(Pool, impactHitPrefab, true, true);
        environmentHitFactory = () => GameObjectPoolExtensions.AddRecycleOnDisableForParticles(Pool, environmentHitPrefab, true, true);
        baseHitFactory = () => GameObjectPoolExtensions.AddRecycleOnDisableForParticles(Pool, baseHitPrefab, true, true);
        shieldHitFactory = () => GameObjectPoolExtensions.AddRecycleOnDisableForParticles(Pool, shieldHitPrefab, true, true);
    }

    public ItemVisualsEngine(ShotFiredObserver observer) : this()
    {
        shotFiredObserver = observer;
        shotFiredObserver.AddAction(new ObserverAction<HitInfo>(OnShotFired));
    }

    void IWaitForFrameworkDestruction.OnFrameworkDestroyed()
    {
        shotFiredObserver.RemoveAction(new ObserverAction<HitInfo>(OnShotFired));
    }

    [Svelto.IoC.Inject]
    internal GameObjectPool Pool
    {
        get;
        private set;
    }

    public Type[] AcceptedNodes()
    {
        return new Type[] { typeof(PlayerEntityNode2) };
    }

    public void Add(Svelto.ECS.INode obj)
    {
        PlayerEntityNode2 node = obj as PlayerEntityNode2;
        nodesByItem[node.inputData.itemDescriptor] = node;
        PreallocateEffects(node, node.playerData.IsOnLocalTeam());
        if (node.playerData.weaponOwnedByMe || node.playerData.ownedByAi)
        {
            Crew crew = node.crewData;
            crew.GetHitEnemy().subscribers += OnPlayerHit;
            crew.GetHitEnvironment().subscribers += OnGroundHit;
            crew.GetHitAlly().subscribers += OnImpactHit;
            crew.GetHitEnemySplash().subscribers += OnEnvironmentHit;
            crew.GetHitProtonium().subscribers += OnBaseHit;
            crew.GetHitShield().subscribers += OnShieldHit;
        }
    }

    public void Remove(Svelto.ECS.INode obj)
    {
        PlayerEntityNode2 node = obj as PlayerEntityNode2;
        if (node.playerData.weaponOwnedByMe || node.playerData.ownedByAi)
        {
            Crew crew = node.crewData;
            crew.GetHitEnemy().subscribers -= OnPlayerHit;
            crew.GetHitEnvironment().subscribers -= OnGroundHit;
            crew.GetHitAlly().subscribers -= OnImpactHit;
            crew.GetHitEnemySplash().subscribers -= OnEnvironmentHit;
            crew.GetHitProtonium().subscribers -= OnBaseHit;
            crew.GetHitShield().subscribers -= OnShieldHit;
        }
    }

    private void OnShotFired(ref HitInfo hit)
    {
        if (nodesByItem.ContainsKey(hit.Item))
        {
            switch (hit.TargetKind)
            {
                case TargetType.Player:
                    if (hit.HasImpact)
                    {
                        OnImpactHit(null, hit);
                    }
                    else if (hit.IsGrounded)
                    {
                        OnGroundHit(null, hit);
                    }
                    else
                    {
                        OnPlayerHit(null, hit);
                    }
                    break;
                case TargetType.Environment:
                    OnEnvironmentHit(null, hit);
                    break;
                case TargetType.FusionShield:
                    OnShieldHit(null, hit);
                    break;
                case TargetType.TeamBase:
                case TargetType.FusionTower:
                    OnBaseHit(null, hit);
                    break;
            }
        }
    }

    private void PreallocateEffects(PlayerEntityNode2 node, bool alternate)
    {
        GameModeType gameMode = PlatformInfo.GetGameMode();
        if (gameMode == default(GameModeType) || gameMode == GameModeType.Ranked)
        {
            baseHitPrefab = alternate ? node.animationData.GetImpactProtoniumPrefab() : node.animationData.GetImpactProtoniumPrefabEnemy();
            Pool.Preallocate(baseHitPrefab.name, 2, baseHitFactory);
        }
        if (alternate)
        {
            playerHitPrefab = node.animationComponent.GetFirstObject();
            groundHitPrefab = node.movementData.GetImpactShieldPrefab();
            shieldHitPrefab = node.audioData.GetFirstObject();
        }
        else
        {
            playerHitPrefab = node.animationComponent.GetSecondObject();
            groundHitPrefab = node.movementData.GetImpactShieldPrefabEnemy();
            shieldHitPrefab = node.audioData.GetSecondObject();
        }
        environmentHitPrefab = node.extraComponent.GetEffectPrefab();
        impactHitPrefab = node.cameraData.GetImpactSelfPrefab();
        Pool.Preallocate(playerHitPrefab.name, 2, playerHitFactory);
        Pool.Preallocate(groundHitPrefab.name, 2, groundHitFactory);
        Pool.Preallocate(shieldHitPrefab.name, 2, shieldHitFactory);
        Pool.Preallocate(environmentHitPrefab.name, 2, environmentHitFactory);
        Pool.Preallocate(impactHitPrefab.name, 2, impactHitFactory);
        Pool.Preallocate(1, 1, audioFactory);
    }

    private void OnPlayerHit(Crew crew, HitInfo hit)
    {
        PlayerEntityNode2 node = nodesByItem[hit.Item];
        bool hasDamage = hit.HasDamage;
        GameObject prefab = hasDamage ? node.animationComponent.GetFirstObject() : node.animationComponent.GetSecondObject();
        PlaceEffect(UsePlayerHitEffect(prefab), hit.Position, hit.Rotation);
        if (hit.IsVisible)
        {
            if (hit.IsPenetrating)
            {
                PlayAudio(node.animationComponent.GetName(), hit.Position);
            }
            else if (hasDamage && hit.IsCritical)
            {
                PlayAudio(node.animationComponent.GetEnemyHasHitPlayerAudioEvent(), hit.Position);
            }
            else
            {
                PlayAudio(node.animationComponent.GetFooterText(), hit.Position);
            }
        }
    }

    private void OnGroundHit(Crew crew, HitInfo hit)
    {
        PlayerEntityNode2 node = nodesByItem[hit.Item];
        bool hasDamage = hit.HasDamage;
        GameObject prefab = hasDamage ? node.movementData.GetImpactShieldPrefab() : node.movementData.GetImpactShieldPrefabEnemy();
        PlaceEffect(UseGroundHitEffect(prefab), hit.Position, hit.Rotation);
        if (hit.IsVisible)
        {
            string audioEvent = (hasDamage && hit.IsCritical) ? node.movementData.GetImpactShieldAudioEventHitMe() : node.movementData.GetImpactShieldAudioEvent();
            PlayAudio(audioEvent, hit.Position);
        }
    }

    private void OnImpactHit(Crew crew, HitInfo hit)
    {
        PlayerEntityNode2 node = nodesByItem[hit.Item];
        GameObject prefab = node.cameraData.GetImpactSelfPrefab();
        PlaceEffect(UseImpactHitEffect(prefab), hit.Position, hit.Rotation);
        if (hit.IsVisible)
        {
            PlayAudio(node.cameraData.GetImpactSelfAudioEvent(), hit.Position);
        }
    }

    private void OnEnvironmentHit(Crew crew, HitInfo hit)
    {
        PlayerEntityNode2 node = nodesByItem[hit.Item];
        GameObject prefab = node.extraComponent.GetEffectPrefab();
        PlaceEffect(UseEnvironmentHitEffect(prefab), hit.Position, hit.Rotation);
        if (hit.IsVisible)
        {
            PlayAudio(node.extraComponent.GetAudioEvent(), hit.Position);
        }
    }

    private void OnBaseHit(Crew crew, HitInfo hit)
    {
        PlayerEntityNode2 node = nodesByItem[hit.Item];
        GameObject prefab = hit.HasDamage ? node.animationData.GetImpactProtoniumPrefab() : node.animationData.GetImpactProtoniumPrefabEnemy();
        PlaceEffect(UseBaseHitEffect(prefab), hit.Position, hit.Rotation);
    }

    private void OnShieldHit(Crew crew, HitInfo hit)
    {
        PlayerEntityNode2 node = nodesByItem[hit.Item];
        GameObject prefab = hit.HasDamage ? node.audioData.GetFirstObject() : node.audioData.GetSecondObject();
        PlaceEffect(UseShieldHitEffect(prefab), hit.Position, hit.Rotation);
        if (hit.IsVisible)
        {
            PlayAudio(node.audioData.GetName(), hit.Position);
        }
    }

    private void PlaceEffect(GameObject effect, Vector3 position, Quaternion rotation)
    {
        if (effect != null)
        {
            effect.SetActive(true);
            effect.transform.position = position;
            effect.transform.rotation = rotation;
        }
    }

    private void PlayAudio(string audioEvent, Vector3 position)
    {
        if (string.IsNullOrEmpty(audioEvent) == false)
        {
            GameObject audioObject = Pool.Use(1, audioFactory);
            audioObject.SetActive(true);
            audioObject.transform.position = position;
            Fabric.EventManager.Instance.PostEvent(audioEvent, Fabric.EventAction.PlaySound, null, audioObject);
        }
    }

    private GameObject UseGroundHitEffect(GameObject prefab)
    {
        groundHitPrefab = prefab;
        return Pool.Use(groundHitPrefab.name, groundHitFactory);
    }

    private GameObject UsePlayerHitEffect(GameObject prefab)
    {
        playerHitPrefab = prefab;
        return Pool.Use(playerHitPrefab.name, playerHitFactory);
    }

    private GameObject UseEnvironmentHitEffect(GameObject prefab)
    {
        environmentHitPrefab = prefab;
        return Pool.Use(environmentHitPrefab.name, environmentHitFactory);
    }

    private GameObject UseImpactHitEffect(GameObject prefab)
    {
        impactHitPrefab = prefab;
        return Pool.Use(impactHitPrefab.name, impactHitFactory);
    }

    private GameObject UseBaseHitEffect(GameObject prefab)
    {
        baseHitPrefab = prefab;
        return Pool.Use(baseHitPrefab.name, baseHitFactory);
    }

    private GameObject UseShieldHitEffect(GameObject prefab)
    {
        shieldHitPrefab = prefab;
        return Pool.Use(shieldHitPrefab.name, shieldHitFactory);
    }
}
