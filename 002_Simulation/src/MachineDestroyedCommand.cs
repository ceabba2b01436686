/*
 * Command that forwards its injected MachineDestroyedData to the event dispatcher as a
 * MachineDestroyed network event.
 */
using Network.Events;
using Svelto.Command;

internal sealed class MachineDestroyedCommand : ICommand, IInjectableCommand<MachineDestroyedData>
{
	private MachineDestroyedData onMachineDestroyed;
	private IEventDispatcher dispatchOnSet;

	public MachineDestroyedCommand()
	{
	}

	[Svelto.IoC.Inject]
	internal IEventDispatcher Dispatcher
	{
		private get
		{
			return this.dispatchOnSet;
		}
		set
		{
			dispatchOnSet = value;
		}
	}
	
	public void Execute()
	{
		// Inject must run first; otherwise the event carries the field's default value.
		Dispatcher.SendEvent(NetworkEvent.MachineDestroyed, onMachineDestroyed);
	}

	public ICommand Inject(MachineDestroyedData value)
	{
		onMachineDestroyed = value;
		return this;
	}
}
