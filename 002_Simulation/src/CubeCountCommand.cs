/*
 * Command that takes the action result and grid target from an injected payload and passes them to
 * the cube counting service's placement check.
 */
using Svelto.IoC;

internal sealed class CubeCountCommand : Svelto.Command.ICommand, Svelto.Command.Dispatcher.IInjectableCommand, Svelto.Command.IInjectableCommand<object>
{
    [Inject]
    internal CubeCountService CubeCounter
    {
        private get { return _cubeCounter; }
        set { _cubeCounter = value; }
    }

    public void Execute()
    {
        var plusOneResult = _actionPayload.GetAction();
        var gridSpotPos = _actionPayload.GetTarget();
        CubeCounter.CheckIfEnoughCubesArePlaced(gridSpotPos, plusOneResult);
    }

    public Svelto.Command.ICommand Inject(object data) //Injects the command with the data it needs to run.
    {
        // The as cast leaves the payload null for any other type, so Inject with an ActionPayload
        // must run before Execute reads it.
        _actionPayload = data as ActionPayload;
        return this;
    }

    ActionPayload _actionPayload;
    CubeCountService _cubeCounter;
}
