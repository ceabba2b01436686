/*
 * Keeps a multicast list of callbacks: Subscribe and Unsubscribe lock the instance while editing
 * it, and Broadcast calls each subscriber in order.
 */
using System;
using System.Runtime.CompilerServices;

internal sealed class ActionBroadcaster
{
    private Action _updatesForTick;

    public ActionBroadcaster()
    {
        // The no-op seed keeps the delegate non-null, so Broadcast runs even with no subscribers.
        _updatesForTick = () => { };
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void Subscribe(Action update)
    {
        _updatesForTick += update;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void Unsubscribe(Action update)
    {
        _updatesForTick -= update;
    }

    public void Broadcast()
    {
        _updatesForTick();
    }
}
