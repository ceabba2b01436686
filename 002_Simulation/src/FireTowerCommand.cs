/*
 * A command that fires at a fusion tower. Inject stores the shot message. Execute then queues the
 * shot's timed effect for a tower target and sends the message as a FireWeaponAtTower network
 * event.
 */
using Network.Events;
using Simulation.Hardware.Weapons;
using Svelto.Command;
using Svelto.IoC;

internal sealed class FireTowerCommand : ICommand, Svelto.Command.Dispatcher.IInjectableCommand, IInjectableCommand<object>
{
    private ShotMessage _message;
    private IEventDispatcher _context;
    private TimedEffectTicker _commandExecutor;

    [Inject]
    public IEventDispatcher Context
    {
        private get { return _context; }
        set { _context = value; }
    }

    [Inject]
    public TimedEffectTicker CommandExecutor
    {
        private get { return _commandExecutor; }
        set { _commandExecutor = value; }
    }

    public ICommand Inject(object dependency)
    {
        // Any dependency that is not a ShotMessage leaves the message null.
        _message = dependency as ShotMessage;
        return this;
    }

    public void Execute()
    {
        CommandExecutor.QueueStart(_message, TargetType.FusionTower);
        Context.SendEvent(NetworkEvent.FireWeaponAtTower, _message);
    }
}
