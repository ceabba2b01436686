internal interface aii : IEventHandler3<LobbyStatus>
{
}
