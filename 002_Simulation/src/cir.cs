using ExitGames.Client.Photon;
using LobbyServiceLayer;
using LobbyServiceLayer.Photon;

internal sealed class cir : LobbyEventBase<Host, NetworkConfig>, IEventListener, IEventHandler<Host, NetworkConfig>, wp
{
    public override LobbyEventCode GetEventCode()
    {
        return LobbyEventCode.StartConnectionTest;
    }

    protected override void OnEventReceived(EventData eventData)
    {
        string hostAddress = (string)eventData.Parameters[1];
        int hostPort = (int)eventData.Parameters[2];
        Hashtable settings = eventData.Parameters.ContainsKey(3) ? (Hashtable)eventData.Parameters[3] : new Hashtable();
        RaiseEvent(new Host(hostAddress, hostPort), new NetworkConfig(settings));
    }
}
