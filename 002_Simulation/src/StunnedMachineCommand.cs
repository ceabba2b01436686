/*
 * Forwards a stun status packet to stun observers. Inject must supply a StatusPacket before
 * Execute, which copies its cubesUsed and isWinner into a reused payload and dispatches it by
 * reference.
 */
using Simulation;
using Svelto.Command;
using Svelto.Command.Dispatcher;
using Svelto.IoC;

sealed class StunnedMachineCommand : ICommand, IInjectableCommand, IInjectableCommand<object>
{
	[Inject] internal StunnedMachineObservable StunDispatcher { private get; set; }

	public StunnedMachineCommand()
	{
	}

	public void Execute()
	{
		_o.SetValues(_networkEventData.cubesUsed, _networkEventData.isWinner);

		StunDispatcher.Dispatch(ref _o);
	}

	public ICommand Inject(object parameter)
	{
    	_networkEventData = parameter as StatusPacket;
    	return this;
	}

	StatusPacket _networkEventData;
	MachineStunnedData _o = new MachineStunnedData(0, false);
}
