using Network.Events;
using Svelto.Command;
using Svelto.IoC;

internal sealed class RoomConnectedCommand : ICommand
{
	[Inject]
	public IEventDispatcher NetworkService { private get; set; }

	[Inject]
	internal SessionData Session { private get; set; }

	public void Execute()
	{
		StringNetworkData data = new StringNetworkData(Session.GetSessionName());
		NetworkService.SendEvent(NetworkEvent.ValidateGameGuid, data);
	}
}
