/*
 * Handles the social server's friend-removed event. It reads the removed friend's name from event
 * parameter 1, drops the first cached friend with that name, and broadcasts the name with a
 * read-only view of the remaining list.
 */
using ExitGames.Client.Photon;
using SocialServiceLayer;
using SocialServiceLayer.Photon;

internal sealed class FriendRemovedEventHandler : SocialEventRequestBase<FriendInviteDeclinedEvent>, IEventListener, IEventHandler3<FriendInviteDeclinedEvent>, UserUpdateCommand
{
    public override SocialEventCode GetEventCode()
    {
        return SocialEventCode.FriendRemoved;
    }

    protected override void OnEventReceived(EventData eventData)
    {
        string argFriendName = (string)eventData.Parameters[(byte)1];
        Friend friend = SocialCache.friends.Find(r => r.Name == argFriendName);
        // With no cached match the list stays unchanged, but the event is still broadcast.
        if (friend != null)
        {
            SocialCache.friends.Remove(friend);
        }

        FriendInviteDeclinedEvent removedEvent = new FriendInviteDeclinedEvent(argFriendName, SocialCache.friends.AsReadOnly());
        Broadcast(removedEvent);
    }
}
