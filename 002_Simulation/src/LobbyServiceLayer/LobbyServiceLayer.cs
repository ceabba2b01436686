/*
 * Plain immutable records for the lobby service: a host address with its port, and whether the
 * player quit the last game together with a block time.
 */
namespace LobbyServiceLayer
{
public class Host
{
    public readonly string hostAddress;
    public readonly int hostPort;

    public Host(string hostAddress, int hostPort)
    {
        this.hostAddress = hostAddress;
        this.hostPort = hostPort;
    }
}

public struct QuitterInfo
{
    public readonly bool QuitLastGame;
    public readonly int QuitterBlockTime;

    public QuitterInfo(bool quitLastGame, int quitterBlockTime)
    {
        this.QuitLastGame = quitLastGame;
        this.QuitterBlockTime = quitterBlockTime;
    }
}
}
