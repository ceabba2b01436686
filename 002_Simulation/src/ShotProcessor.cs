/*
 * Applies a batch of weapon hits to player machines. ProcessShots walks the hit list and groups
 * consecutive hits that share a target ID. RegisterHit sorts each hit block of a group into
 * damaged or destroyed, and ApplyHits then flushes the group. ApplyHits reconnects destroyed cubes
 * that still touch an unmarked neighbour and hands both lists to the physics, particle,
 * hit-registry, notification and statistics services. ResetTargets and RedistributeHits reset or
 * re-sort the cube state of a whole machine. _damagedCubes and _destroyedCubes are scratch lists
 * reused by every call, so calls must not overlap and the lists hold data only during a call.
 */
using System.Collections.Generic;
using Simulation.Hardware.Weapons;
using Svelto.DataStructures;
using Svelto.IoC;
using UnityEngine;

internal sealed class ShotProcessor
{
    private CubeDestructionNotifier _damageEffects;
    private TargetHandlerRegistry2 _targetLookup;
    private RigidbodyLocator _physicsBodies;
    private TargetingService _aimSolver;
    private TargetLinkIndex _targetIndex;
    private TargetHandlerRegistry _nodeDatabase;
    private IPlayerValidator _hitRegistry;
    private djd _projectileDynamics;
    private ChunkDamageUpdater _particleSpawner;
    private CommandBuilder _damageZones;
    private MachineEventRelay _shieldBehaviour;
    private CubeStatistics _telemetry;
    private ActiveTargetChecker _targetValidator;
    /// <summary>
    /// Start with room for 100 cubes and grow as needed; they are cleared, never reallocated.
    /// </summary>
    private FasterList<Block> _damagedCubes = new FasterList<Block>(100);
    private FasterList<Block> _destroyedCubes = new FasterList<Block>(100);
    /// <summary>
    /// Filled and emptied within each RestoreCubes call.
    /// </summary>
    private FasterList<Block> _unrestoredCubes = new FasterList<Block>();

    [Inject]
    internal CubeDestructionNotifier DamageEffects
    {
        private get { return _damageEffects; }
        set { _damageEffects = value; }
    }

    [Inject]
    internal TargetHandlerRegistry2 TargetLookup
    {
        private get { return _targetLookup; }
        set { _targetLookup = value; }
    }

    [Inject]
    internal RigidbodyLocator PhysicsBodies
    {
        private get { return _physicsBodies; }
        set { _physicsBodies = value; }
    }

    [Inject]
    internal TargetingService AimSolver
    {
        private get { return _aimSolver; }
        set { _aimSolver = value; }
    }

    [Inject]
    internal TargetLinkIndex TargetIndex
    {
        private get { return _targetIndex; }
        set { _targetIndex = value; }
    }

    [Inject]
    internal TargetHandlerRegistry NodeDatabase
    {
        private get { return _nodeDatabase; }
        set { _nodeDatabase = value; }
    }

    [Inject]
    internal IPlayerValidator HitRegistry
    {
        private get { return _hitRegistry; }
        set { _hitRegistry = value; }
    }

    [Inject]
    internal djd ProjectileDynamics
    {
        private get { return _projectileDynamics; }
        set { _projectileDynamics = value; }
    }

    [Inject]
    internal ChunkDamageUpdater ParticleSpawner
    {
        private get { return _particleSpawner; }
        set { _particleSpawner = value; }
    }

    [Inject]
    internal CommandBuilder DamageZones
    {
        private get { return _damageZones; }
        set { _damageZones = value; }
    }

    [Inject]
    internal MachineEventRelay ShieldBehaviour
    {
        private get { return _shieldBehaviour; }
        set { _shieldBehaviour = value; }
    }

    [Inject]
    internal CubeStatistics Telemetry
    {
        private get { return _telemetry; }
        set { _telemetry = value; }
    }

    [Inject]
    internal ActiveTargetChecker TargetValidator
    {
        private get { return _targetValidator; }
        set { _targetValidator = value; }
    }

    /// <summary>
    /// Only consecutive hits are grouped: hits on machines A, A, B, A flush A with two hits, then
    /// B, then A again. Returns true when any flushed machine belongs to the local player.
    /// </summary>
    public bool ProcessShots(List<HitTarget> hits, int shooterId, TargetType targetType)
    {
        bool result = false;
        _damagedCubes.Clear();
        _destroyedCubes.Clear();
        // With no hits, this -1 and the null world make the final ApplyHits return false.
        int machineId = -1;
        CubeWorld cubeWorld = null;
        if (hits.Count > 0)
        {
            HitTarget firstHit = hits[0];
            machineId = firstHit.targetId;
            // A world is looked up only for a linked, active player; otherwise it stays null, and
            // RegisterHit and ApplyHits skip that whole group.
            if (TargetIndex.HasLink(TargetType.Player, machineId))
            {
                int playerId = TargetIndex.GetValue(TargetType.Player, machineId);
                if (TargetValidator.IsActive(TargetType.Player, playerId))
                {
                    cubeWorld = NodeDatabase.Get(TargetType.Player, machineId);
                    RegisterHit(cubeWorld, firstHit);
                }
            }
        }
        // Starts at 1 because the first hit was handled above.
        for (int i = 1; i < hits.Count; i++)
        {
            HitTarget hit = hits[i];
            if (hit.targetId == machineId)
            {
                RegisterHit(cubeWorld, hit);
            }
            else
            {
                // The previous group must be flushed before the lists are cleared for the new
                // target.
                if (ApplyHits(shooterId, machineId, cubeWorld, targetType))
                {
                    result = true;
                }
                machineId = hit.targetId;
                cubeWorld = null;
                _damagedCubes.Clear();
                _destroyedCubes.Clear();
                if (TargetIndex.HasLink(TargetType.Player, machineId))
                {
                    int playerId = TargetIndex.GetValue(TargetType.Player, machineId);
                    if (TargetValidator.IsActive(TargetType.Player, playerId))
                    {
                        cubeWorld = NodeDatabase.Get(TargetType.Player, machineId);
                        RegisterHit(cubeWorld, hit);
                    }
                }
            }
        }
        // Flushes the last group, which the loop never reaches.
        if (ApplyHits(shooterId, machineId, cubeWorld, targetType))
        {
            result = true;
        }
        return result;
    }

    private void RegisterHit(CubeWorld cubeWorld, HitTarget hit)
    {
        if (cubeWorld != null)
        {
            // The block is taken from the entry at the hit cell, and wam decides whether the hit
            // counts; counted blocks go to destroyed when lnx equals lnq, otherwise to damaged.
            Block cube = cubeWorld.GetCubeEntry(hit.cell).GetBlock();
            if (HitRegistry.wam(hit.targetId, cube, hit.vko))
            {
                if (cube.lnx == cube.lnq)
                {
                    _destroyedCubes.Add(cube);
                }
                else
                {
                    _damagedCubes.Add(cube);
                }
            }
        }
    }

    private bool ApplyHits(int shooterId, int machineId, CubeWorld cubeWorld, TargetType targetType)
    {
        // Without a world or a Rigidbody, nothing is applied and lnx stays unreset; ProcessShots
        // clears the lists before the next group.
        if (cubeWorld == null)
        {
            return false;
        }
        Rigidbody rigidbody = PhysicsBodies.GetRigidbody(TargetType.Player, machineId);
        if (rigidbody == null)
        {
            return false;
        }
        int playerId = TargetIndex.GetValue(TargetType.Player, machineId);
        bool isActive = AimSolver.IsMe(TargetType.Player, playerId);
        // RestoreCubes removes the cubes it cannot reconnect from _destroyedCubes, so the services
        // below see only reconnected cubes as destroyed.
        if (_destroyedCubes.Count > 0)
        {
            RestoreCubes(_destroyedCubes, cubeWorld, machineId);
        }
        PhysicsProxyBuilder proxyBuilder = TargetLookup.GetShotHandler(TargetType.Player, machineId);
        ProximityTrigger trigger = TargetLookup.GetHitHandler(TargetType.Player, machineId);
        ProjectileDynamics.ajjy(rigidbody, _destroyedCubes, isActive, proxyBuilder, trigger, TargetType.Player);
        ParticleSpawner.QueueSharedDamage(rigidbody.gameObject, _destroyedCubes, _damagedCubes);
        HitRegistry.wat(_destroyedCubes, _damagedCubes, TargetType.Player, machineId);
        DamageEffects.ajfy(shooterId, playerId, _destroyedCubes, _damagedCubes, targetType);
        Telemetry.ApplyTargetChange(shooterId, targetType, playerId, _destroyedCubes, _damagedCubes);
        // lnx is zeroed only after every service has read the lists.
        for (int i = 0; i < _damagedCubes.Count; i++)
        {
            _damagedCubes[i].lnx = 0;
        }
        for (int i = 0; i < _destroyedCubes.Count; i++)
        {
            _destroyedCubes[i].lnx = 0;
        }
        // True only when the hit machine belongs to the local player, according to AimSolver.IsMe.
        return isActive;
    }

    /// <summary>
    /// Resets every active block of the machine: lnp goes back to lnq, lny, lnx and lnr go to 0,
    /// and its graph node is unmarked. The machine must exist in NodeDatabase.
    /// </summary>
    public void ResetTargets(TargetType targetType, int machineId)
    {
        CubeWorld cubeWorld = NodeDatabase.Get(targetType, machineId);
        HashSet<Block> cubes = cubeWorld.GetActiveBlocks();
        foreach (Block cube in cubes)
        {
            cube.lnp = cube.lnq;
            cube.lny = 0;
            cube.lnx = 0;
            cube.lnr = 0;
            cube.GetGraphNode().isMarked = false;
        }
    }

    internal void RedistributeHits(HashSet<Block> cubes, TargetType targetType, int machineId)
    {
        CubeWorld cubeWorld = NodeDatabase.Get(targetType, machineId);
        _destroyedCubes.Clear();
        _damagedCubes.Clear();
        foreach (Block cube in cubes)
        {
            // Blocks are sorted by lnp before it is reset, so a block with lnp 0 counts as
            // destroyed and then has lnp set back to lnq.
            if (cube.lnp == 0)
            {
                _destroyedCubes.Add(cube);
            }
            else
            {
                _damagedCubes.Add(cube);
            }
            cube.lnp = cube.lnq;
        }
        Rigidbody rigidbody = PhysicsBodies.GetRigidbody(targetType, machineId);
        PhysicsProxyBuilder proxyBuilder = TargetLookup.GetShotHandler(targetType, machineId);
        // Reconnection, sort-weight refresh and the ef call run only when at least one block was
        // sorted as destroyed.
        if (_destroyedCubes.Count > 0)
        {
            RestoreCubes(_destroyedCubes, cubeWorld, machineId);
            proxyBuilder.RefreshSortWeights(_destroyedCubes);
            ef.fiy(rigidbody, null, _destroyedCubes);
        }
        ParticleSpawner.QueueSharedDamage(rigidbody.gameObject, _destroyedCubes, _damagedCubes);
        HitRegistry.wat(_destroyedCubes, _damagedCubes, targetType, machineId);
    }

    /// <summary>
    /// Tries to reconnect each destroyed cube to the graph through its unmarked input neighbours.
    /// Cubes that have none are removed from the given list, reported through was and get lnp and
    /// lnx set to 0.
    /// </summary>
    private void RestoreCubes(FasterList<Block> cubes, CubeWorld cubeWorld, int machineId)
    {
        for (int i = 0; i < cubes.Count; i++)
        {
            Block cube = cubes[i];
            FasterList<GraphNode> neighbours = cube.GetGraphNode().GetInputs();
            int minDepth = int.MaxValue;
            int parentIndex = -1;
            for (int j = 0; j < neighbours.Count; j++)
            {
                GraphNode neighbour = neighbours[j];
                if (!neighbour.isMarked)
                {
                    // Each unmarked neighbour is linked both ways, not only the chosen parent.
                    cube.GetGraphNode().AddOutput(neighbour);
                    neighbour.AddOutput(cube.GetGraphNode());
                    // The strict < keeps the first neighbour at the lowest depth; for unmarked
                    // depths 3, 2, 2 the parent is the one at index 1.
                    if (neighbour.GetDepth() < minDepth)
                    {
                        minDepth = neighbours[j].GetDepth();
                        parentIndex = j;
                    }
                }
            }
            if (parentIndex != -1)
            {
                cubeWorld.AddPendingCube(cube);
                // A reconnected cube is queued in the world, given its parent, unmarked and its
                // GameObject reactivated when one exists.
                cube.GetGraphNode().SetParent(neighbours[parentIndex]);
                cube.GetGraphNode().isMarked = false;
                GameObject cubeObject = cubeWorld.GetCubeObject(cube.position);
                if (cubeObject != null)
                {
                    cubeObject.SetActive(true);
                }
            }
            else
            {
                _unrestoredCubes.Add(cube);
                cube.lnp = 0;
                cube.lnx = 0;
            }
        }
        for (int i = _unrestoredCubes.Count - 1; i >= 0; i--)
        {
            // UnorderredRemove may reorder the remaining cubes, so the list's order is not kept
            // after this call.
            cubes.UnorderredRemove(_unrestoredCubes[i]);
        }
        if (_unrestoredCubes.Count > 0)
        {
            HitRegistry.was(_unrestoredCubes, null, TargetType.Player, machineId);
        }
        // Cleared so the next call starts empty.
        _unrestoredCubes.Clear();
    }
}
