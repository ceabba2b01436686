using Svelto.Command;
using Svelto.Command.Dispatcher;
using Svelto.IoC;

internal sealed class RemovePlayerCommand : ICommand, IInjectableCommand, IInjectableCommand<object>
{
	private ClientUnregisteredData unregisteredData;

	[Inject]
	internal NameRegistry PlayerNames { private get; set; }

	[Inject]
	internal TutorialEventHub MachineEvents { private get; set; }

	public ICommand Inject(object data)
	{
		unregisteredData = data as ClientUnregisteredData;
		return this;
	}

	public void Execute()
	{
		int playerId = unregisteredData.playerId;
		string playerName;
		if (PlayerNames.TryGetName(playerId, out playerName))
		{
			MachineEvents.RaiseStepCompleted(playerId, playerName);
			PlayerNames.Unregister(playerId);
		}
	}
}
