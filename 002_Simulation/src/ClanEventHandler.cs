using ExitGames.Client.Photon;
using SocialServiceLayer.Photon;

internal sealed class ClanEventHandler : SocialEventRequestBase<SocialPlayerBanStatusResult>, IClanEventListener
{
	public override SocialEventCode GetEventCode()
	{
		return SocialEventCode.ClanJoinRequestAccepted;
	}

	protected override void OnEventReceived(EventData eventData)
	{
		Broadcast(new SocialPlayerBanStatusResult((string)eventData.Parameters[(byte)SocialParameterCode.ClanName]));
	}
}
