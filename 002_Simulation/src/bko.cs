internal interface bko : IEventHandler3<LobbyStatus>
{
}
