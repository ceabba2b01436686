/*
 * Lobby event handler base whose priority is its event code's byte value.
 */
using LobbyServiceLayer.Photon;

internal abstract class LobbyEventHandlerBase : WeakActionQueue
{
    public abstract LobbyEventCode GetEventCode();

    public override int GetPriority()
    {
        return (byte) GetEventCode();
    }
}
