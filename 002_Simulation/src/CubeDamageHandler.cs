using System.Collections;
using Svelto.Command;
using Svelto.Context;
using Svelto.IoC;

internal class CubeDamageHandler : IWaitForFrameworkDestruction, IInjectionListener
{
    protected AwardClockCyclesCommand commandBatch;

    private bool _destructionRequested;

    private bool _stopped;

    [Inject]
    internal WorldSwitchService WorldSwitch { get; set; }

    [Inject]
    internal MachineEventRelay HitEvents { get; set; }

    [Inject]
    internal TutorialEventHub ArmorEvents { get; set; }

    [Inject]
    internal TargetingService TargetValidator { get; set; }

    [Inject]
    internal ShieldEnergyService ShieldEnergy { get; set; }

    [Inject]
    internal CommandBatchFactory CommandFactory { private get; set; }

    public virtual void OnDependenciesInjected()
    {
    }

    public virtual void OnFrameworkDestroyed()
    {
    }

    public void RequestDestruction()
    {
        _destructionRequested = true;
    }

    public void ConfirmDestruction()
    {
        if (_destructionRequested)
            Stop();
    }

    public void Stop()
    {
        _destructionRequested = false;
        _stopped = true;
    }

    protected AwardClockCyclesCommand CreateCommandBatch()
    {
        return CommandFactory.Build<AwardClockCyclesCommand>();
    }

    protected IEnumerator WaitUntilStopped()
    {
        while (_stopped == false)
            yield return null;

        _stopped = false;
    }
}
