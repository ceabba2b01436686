using Network.Events;
using Svelto.Command;
using Svelto.IoC;

internal sealed class GuidValidatedSyncCommand : ICommand
{
	[Inject]
	public IEventDispatcher NetworkService { private get; set; }

	public void Execute()
	{
		NetworkService.SendEvent(NetworkEvent.RequestTeamBaseModel, new NoPayloadData());
		NetworkService.SendEvent(NetworkEvent.RequestFusionTowerModel, new NoPayloadData());
	}
}
