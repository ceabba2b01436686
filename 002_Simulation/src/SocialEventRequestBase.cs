using System;
using SocialServiceLayer.Photon;

internal abstract class SocialEventRequestBase<T> : WeakActionBroadcaster<T>
{
    public override int GetPriority()
    {
        return (byte)GetEventCode();
    }

    public new virtual SocialEventCode GetEventCode()
    {
        return __n1325e82fffbac0bdb1bc34b2();
    }

    public virtual SocialEventCode __n1325e82fffbac0bdb1bc34b2()
    {
        return GetSocialEventCode();
    }

    public virtual SocialEventCode GetSocialEventCode()
    {
        return ConnectionEventCode();
    }

    public virtual SocialEventCode ConnectionEventCode()
    {
        return GetRequestMessageId();
    }

    public virtual SocialEventCode GetRequestMessageId()
    {
        return EventCode;
    }

    public virtual SocialEventCode EventCode
    {
        get { return eventCode; }
    }

    public virtual SocialEventCode eventCode
    {
        get { return code; }
    }

    public virtual SocialEventCode code
    {
        get { return FriendEventId; }
    }

    public virtual SocialEventCode FriendEventId
    {
        get { throw new InvalidOperationException(GetType() + " names no social event code"); }
    }

}
