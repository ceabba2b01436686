internal sealed class SocialReceivedPartyInviteMessage
{
	public readonly bool pendingInvite;

	public SocialReceivedPartyInviteMessage(bool pendingInvite)
	{
		this.pendingInvite = pendingInvite;
	}
}
