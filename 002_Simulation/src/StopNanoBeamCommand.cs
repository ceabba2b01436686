using System;
using Svelto.Command;
using Svelto.IoC;
using UnityEngine;

sealed class StopNanoBeamCommand : ICommand, Svelto.Command.Dispatcher.IInjectableCommand, IInjectableCommand<object>
{
    [Inject]
    public CubePrefabProvider cubePrefabProvider { private get; set; }

    [Inject]
    public IntraNamespaceContext stopFiringDispatcher { private get; set; }

    public ICommand Inject(object data)
    {
        _beamData = data as WeaponFireMessage;
        return this;
    }

    public void Execute()
    {
        try
        {
            var gameObject = cubePrefabProvider.GetCheckedCubeObject(_beamData.position, _beamData.sequenceNumber);
            if (gameObject != null)
            {
                var instanceId = gameObject.GetInstanceID();
                stopFiringDispatcher.Dispatch(ref instanceId);
            }
        }
        catch (Exception e)
        {
            Utility.Console.LogException(e);
        }
    }

    WeaponFireMessage _beamData;
}
