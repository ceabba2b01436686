using ExitGames.Client.Photon;
using LobbyServiceLayer.Photon;

internal sealed class BattleCancelledHandler : LobbyEventHandlerBase, IClanEventHandler, IEventListener, rq
{
    public BattleCancelledHandler()
    {
    }

    protected override void OnEventReceived(EventData a)
    {
        this.InvokeAll();
    }

    public override LobbyEventCode GetEventCode()
    {
        return LobbyEventCode.BattleCancelled;
    }
}
