using System;
using System.Collections.Generic;
using ExitGames.Client.Photon;

internal abstract class PhotonEventRouterBase
{
    internal abstract bool RouteEvent(EventData eventData);

    internal abstract void DispatchToListener<TEventListener, TEventData>(TEventData data);

    internal bool HasListener(Type listenerType)
    {
        return listeners.ContainsKey(listenerType);
    }

    protected readonly Dictionary<Type, WeakEventDispatcher> listeners = new Dictionary<Type, WeakEventDispatcher>();
}
