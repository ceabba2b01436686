internal sealed class FriendInviteService
{
}
