using ExitGames.Client.Photon;
using SocialServiceLayer.Photon;

internal sealed class PlatoonChangeHandler : SocialEventMessageBase<string, cuu>, IPlatoonChangeListener
{
	public override SocialEventCode GetSocialEventCode()
	{
		return SocialEventCode.PlatoonInviteResponse;
	}

	protected override void OnEventReceived(EventData eventData)
	{
		string playerName = (string)eventData.Parameters[(byte)SocialParameterCode.UserName];
		LobbyPlayer.PlayerReadyState state = (LobbyPlayer.PlayerReadyState)(int)eventData.Parameters[(byte)SocialParameterCode.Status];
		if (SocialCache.squadRoster.HasMember(playerName))
		{
			SocialCache.squadRoster.SetMemberRole(playerName, state);
		}
		RaiseEvent(playerName, new cuu(InviteResponse.InviteResponseReceived, state));
		GlobalEventHub.Instance().Publish<LoadoutChangedEvent, SquadRoster>((SquadRoster)SocialCache.squadRoster.Clone());
	}
}
