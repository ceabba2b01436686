/*
 * Once injection finishes, queues a coroutine on the WorldSwitchService exit task list that sends
 * a ClientUnregistered network event with an empty SerializableBase payload.
 */
using System.Collections;
using Svelto.IoC;

internal sealed class ClientUnregisterListener : IInjectionListener {
    private WorldSwitchService _eventRegistry;
    private IEventDispatcher _networkEvents;

    // Initializes a new instance of the ClientUnregisterListener class.
    public ClientUnregisterListener() {
    }

    // Sets up dependencies.
    void IInjectionListener.OnDependenciesInjected() {
        // Calling an iterator method only creates the enumerator, so the send happens when the
        // exit task list is run, not here.
        EventRegistry.GetExitTasks().Add(UnregisterClient());
    }

    [Inject]
    internal WorldSwitchService EventRegistry {
        get {
            return _eventRegistry;
        }
        private set {
            _eventRegistry = value;
        }
    }

    [Inject]
    internal IEventDispatcher NetworkEvents {
        private get {
            return _networkEvents;
        }
        set {
            _networkEvents = value;
        }
    }

    // Tells the server that the client is unregistered.
    private IEnumerator UnregisterClient() {
        NetworkEvents.SendEvent(Network.Events.NetworkEvent.ClientUnregistered, new SerializableBase());
        yield break;
    }
}
