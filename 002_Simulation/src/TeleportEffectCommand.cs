using Simulation;
using Svelto.Command;
using Svelto.Command.Dispatcher;
using Svelto.IoC;

sealed class TeleportEffectCommand : ICommand, IInjectableCommand, IInjectableCommand<object>
{
	[Inject] internal PlayerBlinkedObservable BlinkDispatcher { private get; set; }

	public void Execute()
	{
		_o.SetValues(_networkEventData.isReady, _networkEventData.index);
		BlinkDispatcher.Dispatch(ref _o);
	}

	public ICommand Inject(object parameter)
	{
		_networkEventData = parameter as ReadyStatePacket;
		return this;
	}

	ReadyStatePacket _networkEventData;
	NetworkPlayerBlinkedData _o = new NetworkPlayerBlinkedData(false, 0);
}
