/*
 * Runs a MachineDestroyedCommand for the local player: removing its machine passes its own id, and
 * linking a pair to it passes the linked id.
 */
using System;
using Simulation.Hardware.Weapons;
using Svelto.Context;
using Svelto.IoC;

internal sealed class PlayerSpawnTrigger : IWaitForFrameworkDestruction, IInjectionListener
{
    MachineDestroyedCommand     _command;
    /// <summary>
    /// One data object is reused for every run; -1 is only the id before the first execution.
    /// </summary>
    readonly MachineDestroyedData _commandData = new MachineDestroyedData(-1);

    [Inject] public MachineEventRelay SpawnEvents  { private get; set; }
    [Inject] public TargetingService  TeamService  { private get; set; }
    [Inject] public CommandBuilder    BuildService { private get; set; }

    public void OnDependenciesInjected()
    {
        SpawnEvents.AddOnMachineRemoved(new Action<int>(OnMachineRemoved));
        SpawnEvents.AddOnPairLinked(new Action<int, int>(OnPairLinked));
        _command = BuildService.Build<MachineDestroyedCommand>();
    }

    public void OnFrameworkDestroyed()
    {
        SpawnEvents.RemoveOnMachineRemoved(new Action<int>(OnMachineRemoved));
        SpawnEvents.RemoveOnPairLinked(new Action<int, int>(OnPairLinked));
    }

    void OnMachineRemoved(int playerId)
    {
        if (TeamService.IsMe(TargetType.Player, playerId))
            ExecuteCommand(playerId);
    }

    void OnPairLinked(int playerId, int linkedId)
    {
        if (TeamService.IsMe(TargetType.Player, playerId))
            ExecuteCommand(linkedId);
    }

    void ExecuteCommand(int id)
    {
        // The id is written before Inject so each execution sees the current target.
        _commandData.id = id;
        _command.Inject(_commandData);
        _command.Execute();
    }
}
