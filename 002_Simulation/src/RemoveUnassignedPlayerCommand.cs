using Svelto.Command;
using Svelto.IoC;

internal sealed class RemoveUnassignedPlayerCommand : ICommand
{
	[Inject]
	internal TargetingService PlayerIdProvider { private get; set; }

	[Inject]
	internal NameRegistry PlayerNames { private get; set; }

	[Inject]
	internal TutorialEventHub MachineEvents { private get; set; }

	public void Execute()
	{
		int playerId = PlayerIdProvider.GetLocalPlayerId();
		string playerName;
		if (PlayerNames.TryGetName(playerId, out playerName))
		{
			MachineEvents.RaiseStepCompleted(playerId, playerName);
			PlayerNames.Unregister(playerId);
		}
	}
}
