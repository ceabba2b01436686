/*
 * Keeps one multicast EventHandler for each network event type. Subscribe adds handlers, and
 * Dispatch logs the event type and then invokes every handler subscribed to it.
 */
using System.Collections.Generic;
using Network.Events;

internal sealed class NetworkEventDispatcher2
{
    public void Subscribe(NetworkEvent type, global::System.EventHandler actionToTrigger)
    {
        if (this.handlers.ContainsKey(type))
        {
            // Subscribing the same handler twice combines it twice, so it then runs twice on each
            // dispatch.
            this.handlers[type] = (global::System.EventHandler)global::System.Delegate.Combine(this.handlers[type], actionToTrigger);
            return;
        }
        this.handlers.Add(type, actionToTrigger);
    }

    public void Dispatch(NetworkEvent type, global::System.EventArgs eventArgs)
    {
        EdsConsole.Print(ObfuscatedStrings.GetString(1517081131) + type);
        global::System.EventHandler eventHandler;
        if (this.handlers.TryGetValue(type, out eventHandler))
        {
            // Handlers receive a null sender. An event with no subscribers is only logged.
            eventHandler(null, eventArgs);
        }
    }

    public void Dispatch(NetworkEvent type)
    {
        this.Dispatch(type, global::System.EventArgs.Empty);
    }

    private Dictionary<NetworkEvent, global::System.EventHandler> handlers = new Dictionary<NetworkEvent, global::System.EventHandler>();
}
