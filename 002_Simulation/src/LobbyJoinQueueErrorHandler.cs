/*
 * Handles the lobby's error-joining-queue event. It reads a status code from parameter 21 and a
 * message from parameter 22, reports and logs the message, broadcasts the code as a LobbyStatus,
 * then calls pkf on the NetworkSession instance.
 */
using ExitGames.Client.Photon;
using LobbyServiceLayer;
using LobbyServiceLayer.Photon;
using System.Collections.Generic;

internal sealed class LobbyJoinQueueErrorHandler : LobbyEventRequestBase<LobbyStatus>, IEventListener, IEventHandler3<LobbyStatus>, aii
{
    public override LobbyEventCode GetEventCode()
    {
        return LobbyEventCode.ErrorJoiningQueue;
    }

    protected override void OnEventReceived(EventData eventData)
    {
        short num = (short)eventData.Parameters[21];
        string str = (string)eventData.Parameters[22];
        ErrorReporter.Report(ObfuscatedStrings.GetString(1517088772), str, (string)null, (Dictionary<string, string>)null);
        Utility.Console.LogError(str, true);
        Broadcast((LobbyStatus)num);
        NetworkSession.GetInstance().pkf();
    }
}
