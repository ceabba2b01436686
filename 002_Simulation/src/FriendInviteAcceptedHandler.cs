/*
 * Handles the FriendInviteAccepted social event. It reads the user name, marks the matching cached
 * friend as accepted and online, and then broadcasts that name together with a read-only view of
 * the whole friend list.
 */
using ExitGames.Client.Photon;

using SocialServiceLayer.Photon;

sealed class FriendInviteAcceptedHandler : SocialEventRequestBase<FriendInviteDeclinedEvent>, IEventListener, IEventHandler3<FriendInviteDeclinedEvent>, IEventSubscriber2
{
    public override SocialEventCode GetEventCode()
    {
        return SocialEventCode.FriendInviteAccepted;
    }

    // Accept invitation to friend
    protected override void OnEventReceived(EventData eventData)
    {
        string friendName      = (string) eventData.Parameters[(byte) SocialParameterCode.UserName];
        // Matches on the exact name. If no friend matches, nothing is updated but the broadcast
        // below still goes out.
        Friend friendViewModel = SocialCache.friends.Find(f => f.Name == friendName);

        if (friendViewModel != null)
        {
            friendViewModel.InviteStatus = FriendInviteStatus.Accepted;
            friendViewModel.IsOnline = true;
        }

        FriendInviteDeclinedEvent friendEvent = new FriendInviteDeclinedEvent(friendName, SocialCache.friends.AsReadOnly());
        Broadcast(friendEvent);
    }
}
