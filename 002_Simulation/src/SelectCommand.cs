/*
 * Command that stores an injected PositionMessage2 and, on Execute, passes its position to
 * GameEventHub.RaiseMoved; Inject must run first.
 */
using Svelto.Command;
using Svelto.IoC;

internal sealed class SelectCommand : ICommand, IInjectableCommand<PositionMessage2>
{
    private PositionMessage2 _request;

    [Inject]
    public GameEventHub Service { private get; set; }

    public ICommand Inject(PositionMessage2 request)
    {
        _request = request;
        return this;
    }

    public void Execute()
    {
        Service.RaiseMoved(_request.Position);
    }
}
