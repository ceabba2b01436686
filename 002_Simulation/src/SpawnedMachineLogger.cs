using Svelto.Command;
using Svelto.Command.Dispatcher;

internal sealed class SpawnedMachineLogger : ICommand, IInjectableCommand, IInjectableCommand<object>
{
	private TransformSnapshot2 _snapshot;

	public ICommand Inject(object args)
	{
		_snapshot = args as TransformSnapshot2;
		return this;
	}

	public void Execute()
	{
		Utility.Console.Log("Machine " + _snapshot.vehicleId + " spawned at " + _snapshot.position + " (respawn " + _snapshot.respawnId + ")");
	}
}
