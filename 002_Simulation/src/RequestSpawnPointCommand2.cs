using Network.Events;
using Svelto.Command;
using Svelto.IoC;

internal sealed class RequestSpawnPointCommand2 : ICommand
{
	[Inject]
	public IEventDispatcher NetworkService { private get; set; }

	public void Execute()
	{
		string username = Authentication.User.Instance().Username;
		StringNetworkData data = new StringNetworkData(username);
		NetworkService.SendEvent(NetworkEvent.RequestSpawnPoint, data);
	}
}
