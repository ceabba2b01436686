/*
 * Handles the social service's FriendCount event by reading the int under parameter key 4 of the
 * Photon event and broadcasting it to listeners.
 */
using System.Collections.Generic;
using ExitGames.Client.Photon;
using SocialServiceLayer.Photon;

internal sealed class FriendCountEventHandler : SocialEventRequestBase<int>
{
    public override SocialEventCode GetEventCode()
    {
        return SocialEventCode.FriendCount;
    }
    
    protected override void OnEventReceived(EventData evt)
    {
        var friendsOnline = (int)((Dictionary<byte, object>)evt.Parameters)[4];
        
        Broadcast(friendsOnline);
    }
}
