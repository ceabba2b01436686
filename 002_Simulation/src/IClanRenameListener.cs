internal interface IClanRenameListener : IEventListener, IEventHandler3<ClanRenameData>
{
}
