using ExitGames.Client.Photon;
using SocialServiceLayer.Photon;

internal sealed class PlatoonUpdateHandler : SocialEventRequestBase<string>, IPlatoonUpdateListener
{
	public override SocialEventCode GetEventCode()
	{
		return SocialEventCode.PlatoonInviteCancelled;
	}

	protected override void OnEventReceived(EventData eventData)
	{
		string playerName = (string)eventData.Parameters[(byte)SocialParameterCode.UserName];
		SocialCache.namedPosition = null;
		Broadcast(playerName);
	}
}
