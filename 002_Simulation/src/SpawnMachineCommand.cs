/*
 * Announces the local player's machine spawn. Execute calls ahwb on Session, looks up the current
 * user's machine in the roster, and dispatches OnMachineSpawned with a TransformSnapshot2. The
 * snapshot combines the injected slot, position and rotation with the first piece's rigidbody
 * centre of mass. Both Inject and SetDispatcher must run before Execute.
 */
using Authentication;
using Network.Events;
using Svelto.Command;
using Svelto.Factories;
using Svelto.IoC;

internal sealed class SpawnMachineCommand : ICommand, Svelto.Command.Dispatcher.IInjectableCommand, IInjectableCommand<object>
{
	[Inject]
	public PlayerSpawner UserRepository
	{
		private get;
		set;
	}

	[Inject]
	public IMonoBehaviourFactory MonoBehaviourFactory
	{
		private get;
		set;
	}

	[Inject]
	public GameStateService WorldState
	{
		private get;
		set;
	}

	[Inject]
	public PlayerRosterBuilder Roster
	{
		private get;
		set;
	}

	[Inject]
	public PlatformInfo Session
	{
		private get;
		set;
	}

	public ICommand Inject(object data)
	{
		this.spawnData = (data as TransformSnapshot);
		return this;
	}

	public void Execute()
	{
		this.SpawnMachine();
	}

	public ICommand SetDispatcher(ConnectionDispatcher dispatcher)
	{
		this.dispatcher = dispatcher;
		return this;
	}

	private void SpawnMachine()
	{
		this.Session.ahwb();
		string username = User.Instance().Username;
		MachineState baseByOwner = this.Roster.GetPlayer(username);
		// -1 and 0 are passed as fixed values, and Pieces must hold at least one piece with a
		// rigidbody.
		TransformSnapshot2 snapshot = new TransformSnapshot2(this.spawnData.Slot, -1, this.spawnData.Position, this.spawnData.Rotation, username, 0, baseByOwner.Pieces[0].Rigidbody.centerOfMass);
		this.dispatcher.DispatchWithArgs<NetworkLocalEvent>(NetworkLocalEvent.OnMachineSpawned, new object[]
		{
			snapshot
		});
	}

	private TransformSnapshot spawnData;

	private ConnectionDispatcher dispatcher;
}
