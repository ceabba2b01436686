/*
 * Routes Photon events to weak dispatchers by event code. The constructor builds listeners from
 * the bindings and requires each one to be a WeakEventDispatcher. It turns each dispatcher's
 * priority into the event code and records the dispatcher in two maps: by code, for RouteEvent,
 * and by listener type, for DispatchToListener and GetListener.
 */
using System.Collections.Generic;

internal abstract class PhotonEventRouter<TEventCode> : PhotonEventRouterBase
    where TEventCode : struct
{
    protected PhotonEventRouter(BindingModuleBase2 bindings)
    {
        System.Collections.Generic.Dictionary<System.Type, IEventListener> boundListeners = bindings.CreateInstances();
        foreach (System.Collections.Generic.KeyValuePair<System.Type, IEventListener> pair in boundListeners)
        {
            WeakEventDispatcher dispatcher = (object)pair.Value as WeakEventDispatcher;
            if (dispatcher == null)
            {
                throw new System.Exception(ObfuscatedStrings.GetString(1517052294));
            }

            // The priority becomes the enum value. If two dispatchers share a priority, the later
            // one replaces the earlier in dispatchersByCode, while listeners.Add throws if a
            // listener type repeats.
            TEventCode eventCode = (TEventCode)System.Enum.ToObject(typeof(TEventCode), dispatcher.GetPriority());
            RegisterListener(pair.Key, eventCode, dispatcher);
        }
    }

    internal override bool RouteEvent(ExitGames.Client.Photon.EventData eventData)
    {
        // Codes that are not in the enum return false, so another router can handle them.
        if (!System.Enum.IsDefined(typeof(TEventCode), (object)eventData.Code))
        {
            return false;
        }

        TEventCode eventCode = (TEventCode)System.Enum.ToObject(typeof(TEventCode), eventData.Code);
        if (dispatchersByCode.ContainsKey(eventCode))
        {
            dispatchersByCode[eventCode].Dispatch(eventData);
            return true;
        }

        // A code that is in the enum but has no dispatcher throws instead of returning false.
        throw new System.Exception(string.Concat((object)ObfuscatedStrings.GetString(1517052235), (object)eventCode));
    }

    internal override void DispatchToListener<TEventListener, TEventData>(TEventData data)
    {
        // The dispatcher registered for the listener type is expected to be a
        // WeakActionBroadcaster of the same data type. An unregistered type throws.
        if (listeners.ContainsKey(typeof(TEventListener)))
        {
            ((object)listeners[typeof(TEventListener)] as WeakActionBroadcaster<TEventData>).Broadcast(data);
        }
        else
        {
            throw new System.Exception(string.Concat((object)ObfuscatedStrings.GetString(1517052195), (object)typeof(TEventListener).ToString()));
        }
    }

    public WeakEventDispatcher GetListener<TEventListener>()
    {
        // The dictionary indexer throws KeyNotFoundException for a listener type that was never
        // registered.
        return listeners[typeof(TEventListener)];
    }

    private void RegisterListener(System.Type listenerType, TEventCode eventCode, WeakEventDispatcher dispatcher)
    {
        dispatchersByCode[eventCode] = dispatcher;
        listeners.Add(listenerType, dispatcher);
    }

    private readonly System.Collections.Generic.Dictionary<TEventCode, WeakEventDispatcher> dispatchersByCode = new System.Collections.Generic.Dictionary<TEventCode, WeakEventDispatcher>();
}
