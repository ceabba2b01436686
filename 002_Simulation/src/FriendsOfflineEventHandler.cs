/*
 * Handles the AllFriendsOffline social event by marking every friend in SocialCache.friends
 * offline and broadcasting a read-only view of that same list to listeners.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using ExitGames.Client.Photon;
using SocialServiceLayer.Photon;

internal sealed class FriendsOfflineEventHandler : SocialEventRequestBase<IList<Friend>>, IEventListener, IEventHandler3<IList<Friend>>, IFriendsResponder {
    public FriendsOfflineEventHandler() {
    }

    [SpecialName]
    public override SocialEventCode GetEventCode() {
        return SocialEventCode.AllFriendsOffline;
    }

    protected override void OnEventReceived(EventData eventData) {
        // With no cached friend list, nothing is changed and nothing is broadcast.
        if (SocialCache.friends != null) {
            foreach (Friend friend in SocialCache.friends) {
                friend.IsOnline = false;
            }
            base.Broadcast(SocialCache.friends.AsReadOnly());
        }
    }
}
