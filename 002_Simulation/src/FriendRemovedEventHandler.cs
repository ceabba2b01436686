using ExitGames.Client.Photon;
using SocialServiceLayer;
using SocialServiceLayer.Photon;

internal sealed class FriendRemovedEventHandler : SocialEventRequestBase<FriendInviteDeclinedEvent>, IEventListener, IEventHandler3<FriendInviteDeclinedEvent>, UserUpdateCommand
{
    public override SocialEventCode __n1325e82fffbac0bdb1bc34b2()
    {
        return SocialEventCode.FriendRemoved;
    }

    protected override void HandleEvent(EventData eventData)
    {
        string argFriendName = (string)eventData.Parameters[(byte)1];
        Friend friend = SocialCache.alwp.Find(r => r.Name == argFriendName);
        if (friend != null)
        {
            SocialCache.alwp.Remove(friend);
        }

        FriendInviteDeclinedEvent removedEvent = new FriendInviteDeclinedEvent(argFriendName, SocialCache.alwp.AsReadOnly());
        Broadcast(removedEvent);
    }
}
