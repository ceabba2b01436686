// Stand-in for the Photon client's PeerStateValue.
namespace ExitGames.Client.Photon
{
    public enum PeerStateValue : byte
    {
        Disconnected = 0,
        Connecting = 1,
        InitializingApplication = 10,
        Connected = 3,
        Disconnecting = 4
    }
}
