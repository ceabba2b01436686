/*
 * Command that acts only on a packet whose flags do not mark the local player. It looks up a cube
 * object from the packet's tint and frame, then dispatches a cube message carrying the object's
 * instance id, a normal and a shifted position.
 */
using System;
using Svelto.IoC;
using Svelto.Command;
using Simulation.Hardware.Weapons;
using UnityEngine;

sealed class FireWeaponEffectCommand : ICommand, Svelto.Command.Dispatcher.IInjectableCommand, IInjectableCommand<object>
{
    public FireWeaponEffectCommand()
    {
    }

    [Inject]
    public TargetingService targetingService { private get; set; }

    [Inject]
    public CubePrefabProvider cubePrefabProvider { private get; set; }

    [Inject]
    public CubeTypeMessageObservable cubeDispatcher { private get; set; }

    public ICommand Inject(object data)
    {
        // A non-TransformPacket argument leaves _packet null, so a TransformPacket must be
        // injected before Execute.
        _packet = data as TransformPacket;
        return this;
    }

    public void Execute()
    {
        var wasPresent = targetingService.IsMe(TargetType.Player, _packet.Flags);
        if (!wasPresent)
        {
            // Exceptions from the lookup or the dispatch are logged and not rethrown.
            try
            {
                var gameObject = cubePrefabProvider.GetCheckedCubeObject(_packet.Tint, _packet.Frame);

                if (!IsNull(gameObject))
                {
                    // Rotation serves both as the normal and as the offset added to Position.
                    Vector3 teleportPosition = _packet.Position + _packet.Rotation;
                    Vector3 normal = _packet.Rotation;
                    var instanceId = gameObject.GetInstanceID();
                    CubeTypeMessage message = new CubeTypeMessage(instanceId, normal, teleportPosition);
                    cubeDispatcher.Dispatch(ref message);
                }
            }
            catch (Exception e)
            {
                Utility.Console.LogException(e);
            }
        }
    }

    bool IsNull(GameObject gameObject)
    {
        return gameObject == null;
    }

    TransformPacket _packet;
}
