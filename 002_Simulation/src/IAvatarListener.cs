internal interface IAvatarListener : IEventListener, IEventHandler3<TaggedEntry>
{
}
