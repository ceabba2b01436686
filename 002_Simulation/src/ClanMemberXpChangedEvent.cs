/*
 * Reads the member name from event parameter 1 and the XP from parameter 48, then broadcasts them
 * together as one NameIndexPair to this event's listeners.
 */
using ExitGames.Client.Photon;
using SocialServiceLayer.Photon;

internal sealed class ClanMemberXpChangedEvent : SocialEventRequestBase<NameIndexPair>, IEventListener, IEventHandler3<NameIndexPair>, MemberStatusRequest
{
    public override SocialEventCode GetEventCode()
    {
        return SocialEventCode.ClanMemberXPChanged;
    }

    protected override void OnEventReceived(EventData eventData)
    {
        string memberName = (string)eventData.Parameters[1];
        int xp = (int)eventData.Parameters[48];
        Broadcast(new NameIndexPair(memberName, xp));
    }
}
