/*
 * Command that fires a weapon at a team base: it takes a shot message, queues the effect locally
 * and then sends the same message over the network.
 */
using Network.Events;
using Simulation.Hardware.Weapons;
using Svelto.Command;
using Svelto.Command.Dispatcher;
using Svelto.IoC;

internal sealed class FireWeaponAtBaseCommand : IInjectableCommand<object>
{
    ShotMessage _playerInput;

    [Inject]
    public IEventDispatcher NetworkDispatcher { private get; set; }

    [Inject]
    public TimedEffectTicker WeaponDispatcher { private get; set; }

    public ICommand Inject(object _playerInput)
    {
        // The cast with as leaves the field null when the argument is not a ShotMessage.
        this._playerInput = _playerInput as ShotMessage;
        return this;
    }

    public void Execute()
    {
        // Queues the local effect first, then sends the same message object as a network event.
        WeaponDispatcher.QueueStart(_playerInput, TargetType.TeamBase);

        NetworkDispatcher.SendEvent(NetworkEvent.FireWeaponAtBase, _playerInput);
    }
}
