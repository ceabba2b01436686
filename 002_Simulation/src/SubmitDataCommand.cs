/*
 * Inject keeps the command data as a RobotMotionState and returns this command; Execute passes its
 * playerId to the injected Submitter's InvokeResume.
 */
using Svelto.IoC;

internal sealed class SubmitDataCommand : Svelto.Command.ICommand, Svelto.Command.Dispatcher.IInjectableCommand, Svelto.Command.IInjectableCommand<object>
{
    private RobotMotionState _state;

    private EventRegistry _submitter;

    [Inject]
    public EventRegistry Submitter
    {
        private get {
            return _submitter;
        }
        set {
            _submitter = value;
        }
    }

    public Svelto.Command.ICommand Inject(object data)
    {
        // The as cast leaves _state null for any other type, and Execute then throws.
        _state = data as RobotMotionState;
        return this;
    }

    public void Execute()
    {
        Submitter.InvokeResume(_state.playerId);
    }
}
