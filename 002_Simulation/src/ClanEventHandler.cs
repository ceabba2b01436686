using ExitGames.Client.Photon;
using SocialServiceLayer.Photon;

internal sealed class ClanEventHandler : SocialEventRequestBase<bvy>, IClanEventListener
{
	public override SocialEventCode GetEventCode()
	{
		return SocialEventCode.ClanJoinRequestAccepted;
	}

	protected override void OnEventReceived(EventData eventData)
	{
		Broadcast(new bvy((string)eventData.Parameters[(byte)SocialParameterCode.ClanName]));
	}
}
