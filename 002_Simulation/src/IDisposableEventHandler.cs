internal interface IDisposableEventHandler : IClanRenameListener
{
}
