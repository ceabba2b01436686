using ExitGames.Client.Photon;
using SocialServiceLayer.Photon;

internal sealed class PlatoonStatusHandler : SocialEventMessageBase<string, UserClanData>, IPlatoonStatusListener
{
	public override SocialEventCode GetSocialEventCode()
	{
		return SocialEventCode.PlatoonMemberStatusChanged;
	}

	protected override void OnEventReceived(EventData eventData)
	{
		string playerName = (string)eventData.Parameters[(byte)SocialParameterCode.UserName];
		LobbyPlayer.PlayerReadyState state = (LobbyPlayer.PlayerReadyState)(int)eventData.Parameters[(byte)SocialParameterCode.Status];
		int platoonId = (int)eventData.Parameters[(byte)SocialParameterCode.PlatoonId];
		if (SocialCache.squadRoster.HasMember(playerName))
		{
			SocialCache.squadRoster.SetMemberRole(playerName, state);
		}
		RaiseEvent(playerName, new UserClanData(platoonId, state));
		GlobalEventHub.Instance().Publish<LoadoutChangedEvent, SquadRoster>((SquadRoster)SocialCache.squadRoster.Clone());
	}
}
