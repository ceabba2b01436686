/*
 * Tracks weapon-bearing nodes by ID and reacts to three triggers. A cube-type message updates a
 * node's item type and size and fires it, a damage notification fires it, and a spawn notification
 * plays its spawn sound. Firing picks the normal or alternate prefab, notifies the node's fire
 * observer and advances to the next barrel. While the node is firing or charging, it also sends
 * one shot through a single shared packet and command. The fire command is built only in
 * OnDependenciesInjected, so firing relies on that having run first.
 */
using System;
using System.Collections.Generic;
using Svelto.Context;
using Svelto.ECS;
using Svelto.IoC;
using Svelto.Observer;
using UnityEngine;

internal sealed class ObjectSpawnEngine : IWaitForFrameworkDestruction, IEngine, INodesEngine, IInjectionListener, INodeEngine<INode>
{
    private IntObserverRegistry _spawnObserver;
    private EventObserver _cubeTypeObserver;
    private FireWeaponEffectCommand2 _fireCommand;
    private GameObject _prefab;
    /// <summary>
    /// One packet instance is reused for every shot; SendShot overwrites it before each Execute.
    /// </summary>
    private TransformPacket _packet = new TransformPacket();
    /// <summary>
    /// Keyed by node ID; Add throws on a duplicate ID because Dictionary.Add rejects an existing
    /// key.
    /// </summary>
    private Dictionary<int, ComponentNode5> _nodes = new Dictionary<int, ComponentNode5>();

    public ObjectSpawnEngine(IntObserverRegistry spawnObserver, EventObserver cubeTypeObserver)
    {
        _spawnObserver = spawnObserver;
        _cubeTypeObserver = cubeTypeObserver;
        _spawnObserver.AddAction(new ObserverAction<int>(OnSpawned));
        _cubeTypeObserver.AddAction(new ObserverAction<CubeTypeMessage>(OnCubeTypeChanged));
    }

    void IInjectionListener.OnDependenciesInjected()
    {
        _fireCommand = CommandBuilder.Build<FireWeaponEffectCommand2>();
    }

    void IWaitForFrameworkDestruction.OnFrameworkDestroyed()
    {
        _spawnObserver.RemoveAction(new ObserverAction<int>(OnSpawned));
        _cubeTypeObserver.RemoveAction(new ObserverAction<CubeTypeMessage>(OnCubeTypeChanged));
    }

    [Inject]
    internal GameObjectPool ObjectPool { get; private set; }

    [Inject]
    internal CommandBuilder CommandBuilder { get; private set; }

    [Inject]
    internal ProjectileSpawner ItemPlacer { get; private set; }

    public Type[] AcceptedNodes()
    {
        return new Type[] { typeof(PlayerNode3), typeof(EmptyOperationRequest), typeof(ShieldNode), typeof(ConfigHolder), typeof(TurretNode), typeof(DroneNode), typeof(PlaceholderView) };
    }

    public void Add(INode node)
    {
        ComponentNode5 spawnNode = node as ComponentNode5;
        // Paired with the unsubscribe in Remove. The node's ID is what OnHealthChanged later uses
        // to look the node up.
        spawnNode.physics.GetDamageObserver().subscribers += OnHealthChanged;
        _nodes.Add(spawnNode.ID, spawnNode);
        // Pools for the node's projectile prefab are preallocated as soon as the node is added.
        PreparePools(spawnNode.ammo.GetItemCategory(), spawnNode.cooldown.IsAlternate(), spawnNode.vehicle);
    }

    public void Remove(INode node)
    {
        ComponentNode5 spawnNode = node as ComponentNode5;
        spawnNode.physics.GetDamageObserver().subscribers -= OnHealthChanged;
        _nodes.Remove(spawnNode.ID);
    }

    private void PreparePools(ItemCategory category, bool useAlternate, IPrefabSource prefabSource)
    {
        if (useAlternate)
        {
            _prefab = prefabSource.GetAlternatePrefab();
        }
        else
        {
            _prefab = prefabSource.GetPrefab();
        }
        ItemPlacer.PreallocatePools(_prefab, category);
    }

    private void OnCubeTypeChanged(ref CubeTypeMessage message)
    {
        ComponentNode5 node;
        if (_nodes.TryGetValue(message.nodeId, out node))
        {
            node.weapons.SetItemType(message.itemType);
            node.weapons.SetItemSize(message.itemSize);
            node.buffs.SetItemType(message.itemType);
            Fire(node);
        }
    }

    private void OnHealthChanged(IHealthSource source, int nodeId)
    {
        // Unlike OnSpawned, this has no ContainsKey check, so an ID missing from _nodes throws
        // KeyNotFoundException.
        Fire(_nodes[nodeId]);
    }

    private void OnSpawned(ref int nodeId)
    {
        if (_nodes.ContainsKey(nodeId))
        {
            PlaySpawnSound(_nodes[nodeId]);
        }
    }

    private void Fire(ComponentNode5 node)
    {
        ChunkState state = node.cooldown;
        if (state.IsAlternate())
        {
            _prefab = node.vehicle.GetAlternatePrefab();
        }
        else
        {
            _prefab = node.vehicle.GetPrefab();
        }
        int nodeId = node.ID;
        node.buffs.GetFireObserver().Dispatch(ref nodeId);
        // Barrels are used in turn: with 3 barrels, an index of 2 becomes (2 + 1) % 3 = 0.
        node.combat.SetBarrelIndex((node.combat.GetBarrelIndex() + 1) % node.combat.GetBarrels().Count);
        // The fire observer and the barrel step run on every call; only sending an actual shot
        // depends on the firing or charging state.
        if (state.IsFiring() || state.IsCharging())
        {
            Vector3 target = AimDirectionCalculator.GetTargetPosition(node.combat);
            SendShot(target, node.buffs.GetMuzzlePosition(), state.GetWeaponId(), state.GetShotCount(), node.identity.GetGridPosition());
        }
    }

    private void SendShot(Vector3 target, Vector3 origin, int weaponId, int shotCount, Byte3 gridPosition)
    {
        _packet.Set(target, origin, weaponId, shotCount, gridPosition);
        // Inject must come before Execute so the command sends the packet that was just filled.
        _fireCommand.Inject(_packet);
        _fireCommand.Execute();
    }

    private void PlaySpawnSound(ComponentNode5 node)
    {
        Transform transform = node.team.T;
        string eventName = node.spawn.GetSpawnEventName();
        Fabric.EventManager.Instance.PostEvent(eventName, Fabric.EventAction.PlaySound, null, transform.gameObject);
    }
}
