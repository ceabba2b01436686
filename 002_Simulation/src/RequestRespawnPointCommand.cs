/*
 * Command that sends a RequestRespawnPoint network event with an empty SerializableBase payload
 * through the injected event dispatcher.
 */
using Network.Events;
using Svelto.Command;
using Svelto.IoC;

internal sealed class RequestRespawnPointCommand : ICommand
{
    IEventDispatcher _network;

    [Inject]
    internal IEventDispatcher Network
    {
        private get { return _network; }
        set { _network = value; }
    }

    public void Execute()
    {
        Network.SendEvent(NetworkEvent.RequestRespawnPoint, new SerializableBase());
    }
}
