using Svelto.IoC;

internal abstract class RobotMotionStateCommand : Svelto.Command.ICommand, Svelto.Command.Dispatcher.IInjectableCommand, Svelto.Command.IInjectableCommand<object>
{
    protected RobotMotionState _state;

    private EventRegistry _registry;

    [Inject]
    public EventRegistry Registry
    {
        protected get {
            return _registry;
        }
        set {
            _registry = value;
        }
    }

    public Svelto.Command.ICommand Inject(object data)
    {
        _state = data as RobotMotionState;
        return this;
    }

    public abstract void Execute();
}
