/*
 * Broadcaster base whose priority is the byte value of the subclass's lobby event code.
 */
using LobbyServiceLayer.Photon;

internal abstract class LobbyEventRequestBase<T> : WeakActionBroadcaster<T>
{
    public abstract LobbyEventCode GetEventCode();

    public override int GetPriority()
    {
        return (byte)this.GetEventCode();
    }
}
