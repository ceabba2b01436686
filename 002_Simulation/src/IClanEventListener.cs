internal interface IClanEventListener : IEventListener, IEventHandler3<SocialPlayerBanStatusResult>
{
}
