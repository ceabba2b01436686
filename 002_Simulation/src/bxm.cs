using Network.Events;
using Svelto.Command;
using Svelto.IoC;

internal sealed class bxm : ICommand, IInjectableCommand<ItemSerializable>
{
	private ItemSerializable _data;

	[Inject]
	public IEventDispatcher NetworkService { private get; set; }

	public ICommand Inject(ItemSerializable data)
	{
		_data = data;
		return this;
	}

	public void Execute()
	{
		NetworkService.SendEvent(NetworkEvent.LockOnNotification, _data);
	}
}
