internal sealed class LobbyService
{
}
