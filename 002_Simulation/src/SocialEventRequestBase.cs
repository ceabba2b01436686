using System;
using SocialServiceLayer.Photon;

internal abstract class SocialEventRequestBase<T> : WeakActionBroadcaster<T>
{
    public override int GetPriority()
    {
        return (byte)GetEventCode();
    }

    public virtual SocialEventCode GetEventCode()
    {
        return EventCode;
    }

    public virtual SocialEventCode EventCode
    {
        get { throw new InvalidOperationException(GetType() + " names no social event code"); }
    }
}
