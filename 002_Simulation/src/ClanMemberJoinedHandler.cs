/*
 * Handles a clan member joined event by updating or adding the member in the static clan cache,
 * then raising a snapshot of every cached member along with that member's entry. Parameter 14 is
 * read only when parameter 13 is false; otherwise 0 is used. An existing entry is forced to Member
 * role and online with the new status, keeping its other fields.
 */
using ExitGames.Client.Photon;
using SocialServiceLayer.Photon;

sealed class ClanMemberJoinedHandler : SocialEventMessageBase<ClanMemberEntry[], ClanMemberEntry>, IEventListener, IEventHandler<ClanMemberEntry[], ClanMemberEntry>, MembersLoadRequest
{
	public ClanMemberJoinedHandler()
	{
	}

	protected override void OnEventReceived(EventData photonEvent)
	{
		var _a0 = photonEvent.Parameters;
		var _s1 = (string)_a0[(byte)1];
		ClanMemberEntry _ca2;
		var _b3 = (bool)_a0[(byte)13];
		int _i4;
		if (_b3 == true)
			_i4 = 0;
		else
			_i4 = (int)_a0[(byte)14];
		MembershipStatus _se5 = (MembershipStatus)(int)_a0[(byte)37];
		int _i6 = (int)_a0[(byte)48];
		if (SocialCache.clanCache.ContainsKey(_s1) == true)
		{
			_ca2 = SocialCache.clanCache[_s1];
			_ca2.SetRole(ClanRole.Member);
			_ca2.SetMembershipStatus(_se5);
			_ca2.SetIsOnline(true);
		}
		else
			SocialCache.clanCache.Add(_s1, new ClanMemberEntry(_s1, 
																_se5, 
																new FeatureToggle(_b3, _i4), 
																ClanRole.Member, 
																true, 
																_i6));
		// The array is built after the update, so it already holds the joined member.
		RaiseEvent(DictionaryCollectionExtensions.ToArray(SocialCache.clanCache.Values), SocialCache.clanCache[_s1]);
	}				

	public override SocialEventCode GetSocialEventCode()
	{
    	return SocialEventCode.ClanMemberJoined;
	}
}
