/*
 * Lobby events whose priority is their event code converted to a byte.
 */
using LobbyServiceLayer.Photon;

internal abstract class LobbyEventBase<TData, TResult> : EventMessageBase<TData, TResult>
{
    public abstract LobbyEventCode GetEventCode();

    public override int GetPriority()
    {
        return (byte)GetEventCode();
    }
}
