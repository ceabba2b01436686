using Network.Events;
using Svelto.Command;
using Svelto.IoC;

internal sealed class BeamCommand : ICommand, IInjectableCommand<WeaponFireMessage>
{
	private WeaponFireMessage _data;

	[Inject]
	public IEventDispatcher NetworkService { private get; set; }

	public ICommand Inject(WeaponFireMessage data)
	{
		_data = data;
		return this;
	}

	public void Execute()
	{
		NetworkService.SendEvent(NetworkEvent.StopNanoBeam, _data);
	}
}
