using ExitGames.Client.Photon;
using SocialServiceLayer.Photon;

internal sealed class ClanMembersRefreshHandler : SocialEventMessageBase<ClanMemberEntry[], ClanMemberEntry>, MembersRefreshRequest
{
	public override SocialEventCode GetSocialEventCode()
	{
		return SocialEventCode.ClanMemberLeft;
	}

	protected override void OnEventReceived(EventData eventData)
	{
		string memberName = (string)eventData.Parameters[(byte)SocialParameterCode.UserName];
		ClanMemberEntry member;
		if (!SocialCache.clanCache.TryGetValue(memberName, out member))
		{
			return;
		}
		SocialCache.clanCache.Remove(memberName);
		RaiseEvent(DictionaryCollectionExtensions.ToArray(SocialCache.clanCache.Values), member);
	}
}
