/*
 * Builds a machine from its transforms and blocks, then attaches the two audio components to its
 * root object.
 */
using Simulation.Hardware.Weapons;

using Svelto.DataStructures;
using Svelto.Factories;

using UnityEngine;

internal static class MachineAudioBuilder
{
    /// <summary>
    /// Both components are made through the factory, which runs the given lambda to add them to the
    /// machine's root game object.
    /// </summary>
    static void AddShipAudioComponents(IMonoBehaviourFactory monoBehaviourFactory, BotHandle machine, ref MachineState machineState)
    {
        GameObject shipGameObject = machine.rootBehaviour.gameObject;

        monoBehaviourFactory.Build<MachineMotorAudio>(() => { return shipGameObject.AddComponent<MachineMotorAudio>(); });
        monoBehaviourFactory.Build<MachineHoverBladeAudio>(() => { return shipGameObject.AddComponent<MachineHoverBladeAudio>(); });
    }

    public static BotHandle CreateMachineWithAudio(MachineState machineState, FasterList<Transform> transforms, FasterList<Block> blocks, Vector3 position, Vector3 offset, Quaternion rotation, IMonoBehaviourFactory monoBehaviourFactory, CubeWorld cubeWorld, TargetType targetType)
    {
        // The machine must exist first because the audio components go on its rootBehaviour
        // object.
        BotHandle machine = MachineBuilder.Build(transforms, blocks, position, offset, rotation, cubeWorld, targetType);

        AddShipAudioComponents(monoBehaviourFactory, machine, ref machineState);

        return machine;
    }
}
