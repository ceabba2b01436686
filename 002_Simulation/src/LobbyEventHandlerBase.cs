using LobbyServiceLayer.Photon;

internal abstract class LobbyEventHandlerBase : WeakActionQueue
{
    public abstract LobbyEventCode GetEventCode();

    public override int GetEventId()
    {
        return (byte) GetEventCode();
    }
}
