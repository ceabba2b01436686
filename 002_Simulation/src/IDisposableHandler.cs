internal interface IDisposableHandler : IEventHandler3<LobbyStatus>
{
}
