/*
 * Sends a shot message as a DestroyCube network event, but only when the injected scene component
 * reports this client as host. Inject must run before Execute, and an argument that is not a
 * ShotMessage leaves the message null.
 */
using Network.Events;
using Svelto.Command;
using Svelto.Command.Dispatcher;
using Svelto.IoC;

internal sealed class DestroyCubeCommand : ICommand, IInjectableCommand, IInjectableCommand<object>
{
    public ICommand Inject(object aValue)
    {
        message = aValue as ShotMessage;
        return this;
    }

    public void Execute()
    {
        if (CubeDestroyService.IsHost())
        {
            NetworkDispatcher.SendPayload(NetworkEvent.DestroyCube, message);
        }
    }

    [Inject]
    public SceneComponent CubeDestroyService { private get; set; }

    [Inject]
    public NetworkEventDispatcher NetworkDispatcher { private get; set; }

    ShotMessage message;
}
