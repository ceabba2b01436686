/*
 * Plays particle effects when blocks or whole machines are destroyed. LoadEffectData must supply
 * the prefabs before framework initialization, because OnFrameworkInitialized builds one factory
 * per prefab and preallocates a pool under each prefab's name. Injection subscribes to three relay
 * events: resolved or fired shots with primary hits spawn per-block effects, and an id update
 * treats the machine as destroyed. Destruction plays a burst at the centre of mass, spawns effects
 * for every remaining block and then hides the machine's root object. SpawnBlockEffects groups
 * blocks, so large losses produce few particle systems.
 */
using System;
using System.Collections.Generic;
using Simulation.Hardware.Weapons;
using Svelto.Context;
using Svelto.DataStructures;
using Svelto.IoC;
using UnityEngine;

internal sealed class DeadCubeEffectPresenter : IWaitForFrameworkDestruction, IWaitForFrameworkInitialization, IInjectionListener
{
    Func<ParticleSystem> deadCubeFac;
    Func<ParticleSystem> protoniumFac;
    Func<ParticleSystem> protoniumFac_E;
    Func<ParticleSystem> protoniumFac_N;
    Func<ParticleSystem> debriFac;
    Func<ParticleSystem> abilityFac;

    GameObject deadCubeEffectPrefab;
    GameObject protoniumDestroyPrefab;
    GameObject protoniumDestroy_EPrefab;
    GameObject protoniumDestroy_NPrefab;
    GameObject debriPrefabPlayer;

    /// <summary>
    /// Reused buffer that copies a destroyed machine's block set into an indexable list for
    /// SpawnBlockEffects.
    /// </summary>
    FasterList<Block> _blockBuffer = new FasterList<Block>(100);

    /// <summary>
    /// Subscriptions live from injection until framework destruction; the handlers rely on the
    /// pools and factories set up in OnFrameworkInitialized.
    /// </summary>
    void IInjectionListener.OnDependenciesInjected()
    {
        GameEventHub.AddOnShotFired(OnShotFired);
        GameEventHub.AddOnShotResolved(OnShotResolved);
        GameEventHub.AddOnIdUpdated(OnIdUpdated);
    }

    void IWaitForFrameworkDestruction.OnFrameworkDestroyed()
    {
        GameEventHub.RemoveOnShotFired(OnShotFired);
        GameEventHub.RemoveOnShotResolved(OnShotResolved);
        GameEventHub.RemoveOnIdUpdated(OnIdUpdated);
    }

    void IWaitForFrameworkInitialization.OnFrameworkInitialized()
    {
        // Each factory reads its prefab field when invoked, not when created, and builds a fresh
        // inactive instance once its pool has none free.
        deadCubeFac = delegate
        {
            return Spawn(deadCubeEffectPrefab);
        };

        protoniumFac = delegate
        {
            return Spawn(protoniumDestroyPrefab);
        };

        protoniumFac_E = delegate
        {
            return Spawn(protoniumDestroy_EPrefab);
        };

        protoniumFac_N = delegate
        {
            return Spawn(protoniumDestroy_NPrefab);
        };

        debriFac = delegate
        {
            return Spawn(debriPrefabPlayer);
        };

        abilityFac = delegate
        {
            return Spawn(EffectPrefabs.defaultPrefab);
        };

        // Pool sizes are 50 dead-cube, 20 of each team variant, 50 debris and 4 default effects;
        // Use later finds each pool by the same prefab name.
        ParticlePool.Preallocate(this.deadCubeEffectPrefab.name, 50, deadCubeFac);
        ParticlePool.Preallocate(this.protoniumDestroyPrefab.name, 20, protoniumFac);
        ParticlePool.Preallocate(this.protoniumDestroy_EPrefab.name, 20, protoniumFac_E);
        ParticlePool.Preallocate(this.protoniumDestroy_NPrefab.name, 20, protoniumFac_N);
        ParticlePool.Preallocate(this.debriPrefabPlayer.name, 50, debriFac);
        ParticlePool.Preallocate(EffectPrefabs.defaultPrefab.name, 4, abilityFac);
    }

    [Inject] public TargetLinkIndex PlayerIndexLookup { private get; set; }

    [Inject] public TargetHandlerRegistry2 SpawnService { private get; set; }

    [Inject] public EffectPrefabCatalog EffectPrefabs { private get; set; }

    [Inject] public MachineEventRelay GameEventHub { private get; set; }

    [Inject] public ParticlePool ParticlePool { private get; set; }

    [Inject] public RigidbodyLocator RigidbodyLookup { private get; set; }

    [Inject] public TargetingService TargetSelector { private get; set; }

    [Inject] public TargetHandlerRegistry ShieldService { private get; set; }

    [Inject] public ActiveTargetChecker ClockService { private get; set; }

    [Inject] internal TargetRegistry ShipTransformLookup { private get; set; }

    [Inject] internal TargetHandlerRegistry CubeSetLookup { private get; set; }

    void OnIdUpdated(int machineId)
    {
        HandleMachineDestroyed(machineId);
    }

    /// <summary>
    /// A resolved shot spawns effects whenever it has primary hits.
    /// </summary>
    void OnShotResolved(WeaponTargetState state)
    {
        if (state.primaryHits.Count > 0)
            SpawnForTarget(state);
    }

    /// <summary>
    /// A fired shot spawns effects only while the target is not locked.
    /// </summary>
    void OnShotFired(WeaponTargetState state)
    {
        if (state.primaryHits.Count > 0 && !state.isLocked)
            SpawnForTarget(state);
    }

    /// <summary>
    /// Makes a new pooled instance, keeps it inactive and attaches a recycler that knows the pool
    /// and the object's name so it can return itself.
    /// </summary>
    ParticleSystem Spawn(GameObject prefab)
    {
        ParticleSystem system = ParticlePool.GetNew(prefab);
        GameObject obj = system.gameObject;
        obj.SetActive(false);
        AutoRecycleParticleSystemBehaviour autorecycle = obj.AddComponent<AutoRecycleParticleSystemBehaviour>();

        autorecycle.SetPool(ParticlePool, obj.name, system);

        return system;
    }

    public void LoadEffectData(DeadCubeEffectData data)
    {
        this.deadCubeEffectPrefab     = data.deadCubePrefabPlayer;
        this.protoniumDestroyPrefab   = data.protoniumDestroy;
        this.protoniumDestroy_EPrefab = data.protoniumDestroy_E;
        this.protoniumDestroy_NPrefab = data.protoniumDestroy_N;
        this.debriPrefabPlayer        = data.debrisPrefabPlayer;
    }

    /// <summary>
    /// Groups destroyed blocks by count: under 50 uses groups of 10, under 200 uses 20, under 1000
    /// uses 100, otherwise a tenth of the total. For example 150 blocks make 8 groups of 20 with
    /// the last holding 10; 1005 blocks use groups of 100, giving 11 groups with the last holding
    /// 5.
    /// </summary>
    void SpawnBlockEffects(FasterList<Block> blocks, Rigidbody rigidbody, TargetType targetType, int id)
    {
        int targetTeam = TargetSelector.GetTeam(targetType, id);
        int localTeam = TargetSelector.GetTeam(TargetType.Player, TargetSelector.GetLocalPlayerId());
        int total = blocks.Count;

        if (total == 0)
            return;

        // Team bases and fusion towers get one unscaled effect per group instead of an emission
        // sized to the group.
        bool isBaseTarget = targetType == TargetType.TeamBase || targetType == TargetType.FusionTower;
        bool smallBatch = false;
        int groupSize;

        if (total < 50)
        {
            groupSize = 10;
            smallBatch = true;
        }
        else if (total < 200)
            groupSize = 20;
        else if (total < 1000)
            groupSize = 100;
        else
            groupSize = total / 10;

        int counted = 0;

        if (smallBatch)
        {
            Block firstOfGroup = null;

            for (int i = 0; i < blocks.Count; i++)
            {
                Block block = blocks[i];

                // In small batches, non-chassis blocks of non-base targets each get their own
                // debris and do not count toward a group; with 15 chassis and 8 other blocks, that
                // gives 8 debris, one group of 10 and one remainder of 5.
                if (isBaseTarget == false && block.GetPersistentCubeData().category != CubeCategory.Chassis)
                {
                    SpawnDebris(block, rigidbody, targetType);
                    continue;
                }

                if (firstOfGroup == null)
                    firstOfGroup = block;

                counted++;

                // Base targets place the effect at the block that completes the group; other
                // targets use the group's first block.
                if (counted == groupSize)
                {
                    if (isBaseTarget)
                        SpawnBaseEffect(block, rigidbody, targetType, localTeam, targetTeam);
                    else
                        SpawnGroupEffect(firstOfGroup, groupSize, rigidbody, targetType, localTeam, targetTeam);

                    firstOfGroup = null;
                    counted = 0;
                }
            }

            // Emits the leftover partial group, sized by how many blocks were counted since the
            // last full group.
            if (firstOfGroup != null)
            {
                if (isBaseTarget)
                    SpawnBaseEffect(firstOfGroup, rigidbody, targetType, localTeam, targetTeam);
                else
                    SpawnGroupEffect(firstOfGroup, counted, rigidbody, targetType, localTeam, targetTeam);
            }
        }
        else
        {
            while (counted < total)
            {
                // Clamps the last group to the blocks that remain.
                int count = Mathf.Min(groupSize, total - counted);

                if (isBaseTarget)
                    SpawnBaseEffect(blocks[counted], rigidbody, targetType, localTeam, targetTeam);
                else
                    SpawnGroupEffect(blocks[counted], count, rigidbody, targetType, localTeam, targetTeam);

                // Steps by the full group size, so the loop ends once counted reaches or passes
                // total.
                counted += groupSize;
            }
        }
    }

    /// <summary>
    /// Plays the default effect at a world position, creating an instance through abilityFac if the
    /// pool has none free.
    /// </summary>
    public void PlayDebrisAt(Vector3 position)
    {
        ParticleSystem system = ParticlePool.Use(EffectPrefabs.defaultPrefab.name, abilityFac);
        system.transform.position = position;
        system.gameObject.SetActive(true);
    }

    void SpawnForTarget(WeaponTargetState state)
    {
        SpawnBlockEffects(state.primaryHits, state.body, state.targetType, state.secondaryIndex);
    }

    /// <summary>
    /// The machine id is mapped to a secondary index for the rigidbody, transform and cube-world
    /// lookups, while SpawnBlockEffects still receives the machine id for its team lookup.
    /// </summary>
    void HandleMachineDestroyed(int machineId)
    {
        int index = PlayerIndexLookup.GetSecondaryValue(TargetType.Player, machineId);
        Rigidbody rigidbody = RigidbodyLookup.GetRigidbody(TargetType.Player, index);
        PlayDebrisAt(rigidbody.worldCenterOfMass);

        Transform machineTransform = ShipTransformLookup.GetObject(TargetType.Player, index).transform;
        Transform root = ObjectUtilities.GetRootObject(machineTransform).transform;
        CubeWorld cubeWorld = CubeSetLookup.Get(TargetType.Player, index);
        HashSet<Block> blocks = cubeWorld.GetActiveBlocks();

        // A machine with no active blocks gets only the burst before it is hidden.
        if (blocks.Count > 0)
        {
            _blockBuffer.Clear();
            _blockBuffer.AddRange(blocks);
            SpawnBlockEffects(_blockBuffer, rigidbody, TargetType.Player, machineId);
        }

        // The root is hidden only after every effect has read its position from the body's
        // transform.
        root.gameObject.SetActive(false);
    }

    void SpawnGroupEffect(Block block, int count, Rigidbody rigidbody, TargetType targetType, int localTeam, int targetTeam)
    {
        ParticleSystem system = GetEffectSystem(targetType, localTeam, targetTeam);
        system.gameObject.SetActive(true);

        Transform t = system.transform;
        t.position = GridConversion.GetWorldPosition(rigidbody.transform, block.position, targetType);
        // Scale grows with the cube root of the count: 8 blocks give 2 × 0.6666, about 1.33; 27
        // blocks give about 2.0.
        t.localScale = Vector3.one * (GetScaleForCount(count) * 0.6666f);

        // The whole group takes the first block's colour, and one particle is emitted per block.
        system.startColor = block.color;
        system.Emit(count);
    }

    void SpawnBaseEffect(Block block, Rigidbody rigidbody, TargetType targetType, int localTeam, int targetTeam)
    {
        Transform bodyTransform = rigidbody.transform;
        ParticleSystem system = GetEffectSystem(targetType, localTeam, targetTeam);
        GameObject obj = system.gameObject;
        obj.SetActive(true);

        Transform t = obj.transform;
        t.position = GridConversion.GetWorldPosition(bodyTransform, block.position, targetType);
    }

    /// <summary>
    /// Players get the dead-cube effect. A base or tower on team -1 gets the N variant, one on
    /// another team than the local player gets the E variant, and one on the local team gets the
    /// plain protonium effect; any other target type gets null.
    /// </summary>
    ParticleSystem GetEffectSystem(TargetType targetType, int localTeam, int targetTeam)
    {
        if (targetType == TargetType.Player)
            return ParticlePool.Use(deadCubeEffectPrefab.name, deadCubeFac);

        if (targetType == TargetType.TeamBase || targetType == TargetType.FusionTower)
        {
            if (targetTeam == -1)
                return ParticlePool.Use(protoniumDestroy_NPrefab.name, protoniumFac_N);

            if (targetTeam != localTeam)
                return ParticlePool.Use(protoniumDestroy_EPrefab.name, protoniumFac_E);

            return ParticlePool.Use(protoniumDestroyPrefab.name, protoniumFac);
        }

        return null;
    }

    void SpawnDebris(Block block, Rigidbody rigidbody, TargetType targetType)
    {
        Transform bodyTransform = rigidbody.transform;
        ParticleSystem system = ParticlePool.Use(debriPrefabPlayer.name, debriFac);
        system.gameObject.SetActive(true);

        Transform t = system.transform;
        // Positions debris with ByteToWorldPosition, which offsets by halfDetectionSize, rather
        // than the half-cell offset used by GetWorldPosition.
        t.position = bodyTransform.position + bodyTransform.rotation * GridConversion.ByteToWorldPosition(block.position, targetType);
    }

    float GetScaleForCount(float count)
    {
        // Cube root of the count, so the effect's size tracks the volume of the lost blocks.
        return Mathf.Pow(count, 1f / 3f);
    }
}
