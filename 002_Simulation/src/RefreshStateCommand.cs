/*
 * Command that raises the reset event on the injected GameEventHub when executed.
 */
using Mothership;
using Simulation.Hardware.Weapons;
using Svelto.Command;
using Svelto.IoC;
using UnityEngine;

internal sealed class RefreshStateCommand : ICommand
{
    [Inject] public GameEventHub StateService { private get; set; }

    public void Execute()
    {
        StateService.RaiseReset();
    }
}
