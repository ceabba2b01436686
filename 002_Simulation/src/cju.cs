internal interface cju : IEventHandler3<LobbyStatus>
{
}
