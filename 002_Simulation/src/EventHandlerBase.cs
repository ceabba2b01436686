using System;
using ChatServiceLayer.Photon;

internal abstract class EventHandlerBase<T> : WeakActionBroadcaster<T>
{
    public virtual ChatEventCode GetEventCode()
    {
        throw new InvalidOperationException();
    }

    public override int GetPriority()
    {
        return (byte)GetEventCode();
    }
}
