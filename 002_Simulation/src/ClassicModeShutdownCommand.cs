/*
 * Ends classic mode in order: runs a teleport command, sends the SelfDestructClassicMode network
 * event, then runs the session-state command.
 */
using Network.Events;
using Svelto.Command;
using Svelto.IoC;

internal sealed class ClassicModeShutdownCommand : ICommand
{
	[Inject]
	public CommandBuilder CommandBuilder
	{
		private get;
		set;
	}

	[Inject]
	internal IEventDispatcher NetworkEvents
	{
		private get;
		set;
	}

	public void Execute()
	{
		CommandBuilder.Build<TeleportCommand>().Execute();
		NetworkEvents.SendEvent(NetworkEvent.SelfDestructClassicMode, new SerializableBase());
		CommandBuilder.Build<SetSessionStateCommand>().Execute();
	}
}
