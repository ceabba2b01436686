/*
 * Lobby event handler for the BattleFound event code: each received event calls InvokeAll and
 * ignores the event's data.
 */
using ExitGames.Client.Photon;
using LobbyServiceLayer.Photon;

internal sealed class BattleFoundHandler : LobbyEventHandlerBase, IClanEventHandler, IEventListener, tu
{
    public BattleFoundHandler()
    {
    }

    protected override void OnEventReceived(EventData a)
    {
        this.InvokeAll();
    }

    public override LobbyEventCode GetEventCode()
    {
        return LobbyEventCode.BattleFound;
    }
}
