/*
 * Command that takes a RobotMotionState payload and asks the injected EventRegistry to pause that
 * state's player.
 */
using Svelto.Command;
using Svelto.IoC;

internal sealed class PayloadServiceCommand : ICommand, Svelto.Command.Dispatcher.IInjectableCommand, IInjectableCommand<object>
{
    RobotMotionState _payload;
    EventRegistry _service;

    [Inject]
    public EventRegistry Service
    {
        private get { return _service; }
        set { _service = value; }
    }

    public ICommand Inject(object payload)
    {
        // A payload of any other type becomes null here.
        _payload = payload as RobotMotionState;
        return this;
    }

    public void Execute()
    {
        Service.InvokePause(_payload.playerId);
    }
}
