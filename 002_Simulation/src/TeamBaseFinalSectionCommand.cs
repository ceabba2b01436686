using Svelto.IoC;

internal sealed class TeamBaseFinalSectionCommand : Svelto.Command.ICommand, Svelto.Command.Dispatcher.IInjectableCommand, Svelto.Command.IInjectableCommand<object>
{
    private RobotMotionState _state;

    private EventRegistry _registry;

    [Inject]
    public EventRegistry Registry
    {
        private get {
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

    public void Execute()
    {
        Registry.InvokeStop(_state.playerId);
    }
}
