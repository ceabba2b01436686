using System.Collections.Generic;
using Simulation.Hardware.Weapons;
using Svelto.DataStructures;
using Svelto.IoC;
using UnityEngine;

internal sealed class CubeCountService
{
    readonly Dictionary<int, int> _placedCubesByGridSpot = new Dictionary<int, int>();
    readonly FasterList<Block> _destroyedCubes = new FasterList<Block>();
    readonly FasterList<Block> _damagedCubes = new FasterList<Block>();

    [Inject]
    internal TargetLinkIndex TargetIndex { private get; set; }

    [Inject]
    internal TargetHandlerRegistry NodeDatabase { private get; set; }

    [Inject]
    internal CubeSpreader DamageSpreader { private get; set; }

    [Inject]
    internal SelectionPlanner Connectivity { private get; set; }

    [Inject]
    internal CubeDestructionNotifier DamageEffects { private get; set; }

    [Inject]
    internal IPlayerValidator HitRegistry { private get; set; }

    [Inject]
    internal CubeStatistics Statistics { private get; set; }

    [Inject]
    internal RigidbodyLocator PhysicsBodies { private get; set; }

    [Inject]
    internal MachineEventRelay ShotEvents { private get; set; }

    public void CheckIfEnoughCubesArePlaced(int gridSpot, int placedCubeCount)
    {
        int placed;
        if (!_placedCubesByGridSpot.TryGetValue(gridSpot, out placed) || placedCubeCount > placed)
            _placedCubesByGridSpot[gridSpot] = placedCubeCount;
    }

    public bool RegisterHits(List<HitTarget> hits, int shooterId, float timestamp, TargetType targetType)
    {
        bool hasHit = false;
        int start = 0;
        for (int i = 1; i <= hits.Count; i++)
        {
            if (i < hits.Count && hits[i].targetId == hits[start].targetId)
                continue;
            if (DestroyCubes(hits, start, i, shooterId, targetType))
                hasHit = true;
            start = i;
        }
        return hasHit;
    }

    bool DestroyCubes(List<HitTarget> hits, int start, int end, int shooterId, TargetType targetType)
    {
        int machineId = hits[start].targetId;
        if (!TargetIndex.HasLink(targetType, machineId))
            return false;
        CubeWorld cubeWorld = NodeDatabase.Get(targetType, machineId);
        _destroyedCubes.Clear();
        _damagedCubes.Clear();
        for (int i = start; i < end; i++)
        {
            HitTarget hit = hits[i];
            CubeCell cell = cubeWorld.GetCubeEntry(hit.cell);
            if (cell == null || cell.GetBlock().IsDestroyed())
                continue;
            hit.isLethal = true;
            DamageSpreader.DistributeAmount(ref hit, cell.GetBlock(), 1f, 0);
            _destroyedCubes.Add(cell.GetBlock());
        }
        if (_destroyedCubes.Count == 0)
            return false;
        int playerId = TargetIndex.GetValue(targetType, machineId);
        FasterList<Block> detachedCubes = Connectivity.SelectTargets(targetType, machineId, playerId, _destroyedCubes);
        for (int i = 0; i < detachedCubes.Count; i++)
        {
            if (detachedCubes[i].IsDestroyed())
                continue;
            detachedCubes[i].health = 0;
            _destroyedCubes.Add(detachedCubes[i]);
        }
        for (int i = 0; i < _destroyedCubes.Count; i++)
        {
            Block cube = _destroyedCubes[i];
            cube.GetGraphNode().isMarked = true;
            cubeWorld.RemovePendingCube(cube);
            GameObject cubeObject = cubeWorld.GetCubeObject(cube.position);
            if (cubeObject != null)
                cubeObject.SetActive(false);
        }
        HitRegistry.wat(_destroyedCubes, _damagedCubes, targetType, machineId);
        DamageEffects.ajfy(shooterId, playerId, _destroyedCubes, _damagedCubes, targetType);
        if (targetType == TargetType.Player)
            Statistics.UpdatePlayerCubes(shooterId, playerId, _destroyedCubes, _damagedCubes);
        WeaponTargetState state = new WeaponTargetState();
        state.Reset();
        state.primaryIndex = TargetIndex.HasLink(targetType, shooterId) ? TargetIndex.GetValue(targetType, shooterId) : shooterId;
        state.secondaryIndex = playerId;
        state.isVisible = true;
        state.isLocked = cubeWorld.GetPendingCubes().Count == 0;
        state.targetType = targetType;
        state.primaryHits = _destroyedCubes;
        state.secondaryHits = _damagedCubes;
        state.weaponState = cubeWorld;
        state.body = PhysicsBodies.GetRigidbody(targetType, machineId);
        ShotEvents.HandleShot(ref state);
        return true;
    }
}
