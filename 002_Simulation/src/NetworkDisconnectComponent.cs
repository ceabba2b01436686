/*
 * On a dying disconnect, announces ClientUnregistered with an empty payload on the event bus, then
 * removes itself from the context held by weak reference; other disconnects are ignored.
 */
using Network.Events;
using Svelto.ES.Legacy;
using Svelto.DataStructures;
using Svelto.IoC;

internal sealed class NetworkDisconnectComponent : IComponent, IEditingHandler, IDisconnectable
{
    [Inject]
    public IEventDispatcher EventBus { private get; set; }
    [Inject]
    public WeakReference<IEntitySystemContext> ContextReference { private get; set; }

    public void OnDisconnected(bool isDying)
    {
        if (isDying)
        {
            EventBus.SendEvent(NetworkEvent.ClientUnregistered, new SerializableBase());
            ContextReference.Target.RemoveComponent(this);
        }
    }
}
