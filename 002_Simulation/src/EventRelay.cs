/*
 * Publishes session data bundles to subscribed handlers. Add and remove lock the instance, and
 * Raise does nothing while no handler is subscribed.
 */
using System;
using System.Runtime.CompilerServices;

internal sealed class EventRelay
{
    Action<SessionDataBundle> _eventPublished;

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void AddHandler(Action<SessionDataBundle> listener)
    {
        _eventPublished += listener;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void RemoveHandler(Action<SessionDataBundle> listener)
    {
        _eventPublished -= listener;
    }

    public void Raise(SessionDataBundle gameEvent)
    {
        _eventPublished?.Invoke(gameEvent);
    }
}
