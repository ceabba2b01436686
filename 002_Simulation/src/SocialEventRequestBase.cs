using SocialServiceLayer.Photon;

internal abstract class SocialEventRequestBase<T> : WeakActionBroadcaster<T>
{
    public override int GetPriority()
    {
        return (byte)GetEventCode();
    }

    public abstract SocialEventCode GetEventCode();
}
