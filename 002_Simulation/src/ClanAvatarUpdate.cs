internal interface ClanAvatarUpdate : IEventListener, IEventHandler3<SocialServiceLayer.ClanInfo>
{
}
