using Network.Events;
using Svelto.Command;
using Svelto.IoC;

internal sealed class GuidValidatedSyncCommand : ICommand
{
	[Inject]
	public IEventDispatcher NetworkService { private get; set; }

	public void Execute()
	{
		NetworkService.SendEventToServer(NetworkEvent.RequestTeamBaseModel, new NoPayloadData());
		NetworkService.SendEventToServer(NetworkEvent.RequestFusionTowerModel, new NoPayloadData());
	}
}
