using System.Collections.Generic;
using Simulation.Hardware.Weapons;
using Svelto.DataStructures;
using Svelto.Factories;
using Svelto.IoC;
using Svelto.ServiceLayer;
using UnityEngine;

internal sealed class PlayerSpawner
{
    const float MinimumProxyMass = 4.0F;

    [Inject]
    internal GameConfiguration CubeProvider { private get; set; }

    [Inject]
    internal IServiceRequestFactory ServiceRequestFactory { private get; set; }

    [Inject]
    internal ConfigProvider ItemCatalog { private get; set; }

    [Inject]
    internal BoxColliderPool ColliderPool { private get; set; }

    [Inject]
    internal ICubeService MachineDataProvider { private get; set; }

    [Inject]
    internal IMonoBehaviourFactory BehaviourFactory { private get; set; }

    [Inject]
    internal PlayerSpawner2 LocalPlayerSpawner { private get; set; }

    public void CreatePlayerForRemoteClient_DependentOnServerInfo(ref MachineState machine, Vector3 position, Quaternion rotation, bool flag, out BotControllers controllers, out BotHandle handle)
    {
        Build(machine, position, rotation, TargetType.Player, out controllers, out handle);
        LocalPlayerSpawner.SpawnLocalPlayer(handle, machine.Cooldown, flag);
    }

    public void CreateRemoteTrackingForPlayer_DependentOnServerInfo(ref MachineState machine, Vector3 position, Quaternion rotation, out BotControllers controllers, out BotHandle handle)
    {
        Build(machine, position, rotation, TargetType.Player, out controllers, out handle);
    }

    public void puy(ref MachineState machine, Vector3 position, Quaternion rotation, out BotControllers controllers)
    {
        BotHandle handle;
        Build(machine, position, rotation, TargetType.Player, out controllers, out handle);

        machine.Pieces = new List<BotHandle>();
        machine.Pieces.Add(handle);
    }

    public void Spawn(ref MachineState machine, out BotControllers controllers, out BotHandle handle)
    {
        Build(machine, Vector3.zero, Quaternion.identity, TargetType.FusionTower, out controllers, out handle);
    }

    void Build(MachineState machine, Vector3 position, Quaternion rotation, TargetType targetType, out BotControllers controllers, out BotHandle handle)
    {
        CubeGridBuilder builder = new CubeGridBuilder(CubeProvider, ServiceRequestFactory, ItemCatalog, _cubePrefabs, ColliderPool, MachineDataProvider);

        machine.AimState = new CubeGrid();
        machine.Parts = new FasterList<Block>();

        controllers = builder.BuildGrid(machine.Machine.GetCurrentMachineData(), machine.AimState, machine.Cooldown, machine.Parts, targetType);

        machine.Transforms = new FasterList<Transform>(machine.Parts.Count);

        foreach (Block block in machine.Parts)
            machine.Transforms.Add(machine.AimState.GetCubeObject(block.position).transform);

        handle = MachineAudioBuilder.CreateMachineWithAudio(machine, machine.Transforms, machine.Parts, position, Vector3.zero, rotation, BehaviourFactory, machine.AimState, targetType);

        controllers.abvf.Rebuild(LayerMasks.ChassisLayerIndex, MinimumProxyMass, handle.Rigidbody.transform);
        controllers.abvg.agxt(handle.Rigidbody.transform, LayerMasks.ChassisLayerIndex, controllers.abvf, machine.Cooldown.BoundsCenter);

        machine.HealthState = controllers.abvf;
        machine.MovementState = controllers.abvg;
    }

    readonly Dictionary<CubeTypeID, GameObject> _cubePrefabs = new Dictionary<CubeTypeID, GameObject>();
}
