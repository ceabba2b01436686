/*
 * Command that spawns a remote machine from a TransformSnapshot2 given through Inject.
 */
using Svelto.Command;

internal sealed class DispatchCommand : RemoteMachineSpawner, ICommand, Svelto.Command.Dispatcher.IInjectableCommand, IInjectableCommand<object>
{
    private TransformSnapshot2 snapshot;

    public DispatchCommand()
    {
    }

    public ICommand Inject(object parameter)
    {
        // A parameter of any other type leaves snapshot null, and Execute then throws.
        this.snapshot = (parameter as TransformSnapshot2);
        return this;
    }

    public void Execute()
    {
        base.SpawnRemoteMachine(this.snapshot.vehicleId, this.snapshot.respawnId, null, this.snapshot.position, this.snapshot.rotation, this.snapshot.Label, this.snapshot.boltCount, false);
    }
}
