internal interface ClanBan : IEventListener, IEventHandler3<SocialPlayerBanStatusResult>
{
}
