using ExitGames.Client.Photon;
using SocialServiceLayer.Photon;

internal sealed class ClanMembersEventHandler : SocialEventMessageBase<ClanMemberEntry[], AuthResult>, MembersSortedMessage
{
	public override SocialEventCode GetSocialEventCode()
	{
		return SocialEventCode.ClanMemberRankChanged;
	}

	protected override void OnEventReceived(EventData eventData)
	{
		string memberName = (string)eventData.Parameters[(byte)SocialParameterCode.UserName];
		ClanRole role = (ClanRole)(int)eventData.Parameters[(byte)SocialParameterCode.ClanMemberRank];
		ClanMemberEntry member;
		bool known = SocialCache.clanCache.TryGetValue(memberName, out member);
		if (known)
		{
			member.SetRole(role);
		}
		RaiseEvent(DictionaryCollectionExtensions.ToArray(SocialCache.clanCache.Values), new AuthResult(memberName, known, role));
	}
}
