using System.Collections.Generic;
using ExitGames.Client.Photon;
using LobbyServiceLayer.Photon;

internal sealed class ed : LobbyEventRequestBase<LobbyStatus>, IEventListener, IEventHandler3<LobbyStatus>, cju
{
    public override LobbyEventCode GetEventCode()
    {
        return LobbyEventCode.ErrorInQueue;
    }

    protected override void OnEventReceived(EventData eventData)
    {
        short status = (short)eventData.Parameters[21];
        string message = (string)eventData.Parameters[22];
        Utility.Console.LogError(message, true);
        Broadcast((LobbyStatus)status);
    }
}
