/*
 * Spawns shell particle effects for weapons owned by the local player. Add subscribes
 * OnWeaponFired to the weapon's fired dispatcher and preallocates four pooled particle objects for
 * the weapon's prefab. Each shot looks up the node and takes one object from the pool. It then
 * places the object at the weapon's next shell location and advances that location in a cycle.
 * _currentPrefab carries the prefab into the single shared _createParticles factory: it is set
 * just before each pool call and cleared just after.
 */
using System;
using Simulation.Hardware.Weapons;
using Svelto.ECS;
using Svelto.IoC;
using UnityEngine;

internal sealed class ShellParticlesEngine : SingleNodeEngine<WeaponShellNode>, IQueryableNodeEngine
{
    private GameObject _currentPrefab;
    private readonly Func<GameObject> _createParticles;
    private GameObjectPool _shellPool;
    private IEngineNodeDB _nodesDB;

    public ShellParticlesEngine()
    {
        // The factory reads _currentPrefab when the pool calls it, so it builds from whichever
        // prefab the current Use or Preallocate call set.
        _createParticles = () => GameObjectPoolExtensions.AddRecycleOnDisableForParticles(ShellPool, _currentPrefab, true, true);
    }

    [Inject]
    internal GameObjectPool ShellPool
    {
        private get { return _shellPool; }
        set { _shellPool = value; }
    }

    public IEngineNodeDB GetNodesDatabase()
    {
        return _nodesDB;
    }

    public IEngineNodeDB nodesDB
    {
        set { _nodesDB = value; }
    }

    private void OnWeaponFired(IHealthSource source, int nodeId)
    {
        WeaponShellNode node;
        // A node ID that is no longer in the database spawns nothing.
        if (GetNodesDatabase().QueryNode<WeaponShellNode>(nodeId, out node))
        {
            SpawnShellParticles(node);
        }
    }

    private void SpawnShellParticles(WeaponShellNode node)
    {
        IWeaponShellParticlesComponent component = node.shellParticlesComponent;
        // Locations are used round-robin: with 3 locations, index 2 is used, the next index 3
        // equals Length, and it wraps to 0.
        Transform location = component.shellParticlesLocations[component.nextShellLocation];
        int nextLocation = component.nextShellLocation + 1;
        component.nextShellLocation = nextLocation;
        if (nextLocation == component.shellParticlesLocations.Length)
        {
            component.nextShellLocation = 0;
        }
        _currentPrefab = component.shellParticlesPrefab;
        // Pools are keyed by prefab name, so prefabs with the same name share one pool.
        GameObject particles = ShellPool.Use(_currentPrefab.name, _createParticles);
        _currentPrefab = null;
        Transform particlesTransform = particles.transform;
        particlesTransform.position = location.position;
        particlesTransform.rotation = location.rotation;
        particlesTransform.localScale = location.localScale;
        particles.SetActive(true);
    }

    protected override void Add(WeaponShellNode node)
    {
        // Only weapons owned by this player are subscribed or preallocated.
        if (node.position.weaponOwnedByMe)
        {
            node.healthSource.GetWeaponFiredDispatcher().subscribers += OnWeaponFired;
            _currentPrefab = node.shellParticlesComponent.shellParticlesPrefab;
            ShellPool.Preallocate(_currentPrefab.name, 4, _createParticles);
            _currentPrefab = null;
        }
    }

    protected override void Remove(WeaponShellNode node)
    {
        // Unsubscribes every node, including weapons never subscribed in Add, where removing a
        // handler that was never added has no effect.
        node.healthSource.GetWeaponFiredDispatcher().subscribers -= OnWeaponFired;
    }
}
