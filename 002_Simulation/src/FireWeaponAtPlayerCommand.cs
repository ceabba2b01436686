/*
 * Command that queues a shot against a player locally and then sends it to the network. Inject
 * keeps the ShotMessage, and any other data becomes null.
 */
using Network.Events;
using Simulation.Hardware.Weapons;
using Svelto.Command;
using Svelto.IoC;

internal sealed class FireWeaponAtPlayerCommand : ICommand, Svelto.Command.Dispatcher.IInjectableCommand, IInjectableCommand<object>
{
	private ShotMessage _shot;

	[Inject]
	public IEventDispatcher NetworkService { private get; set; }

	[Inject]
	public TimedEffectTicker WeaponTargetService { private get; set; }

	public ICommand Inject(object data)
	{
		_shot = data as ShotMessage;
		return this;
	}

	public void Execute()
	{
		// The local timed effect is queued before the network event is sent, and both use the same
		// shot.
		WeaponTargetService.QueueStart(_shot, TargetType.Player);
		NetworkService.SendEvent(NetworkEvent.FireWeaponAtPlayer, _shot);
	}
}
