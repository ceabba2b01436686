/*
 * Sends a clan member's new role as a Photon operation and, on the reply, applies the same change
 * to the local clan cache before returning all cached members; Inject must supply the name and
 * role before the request is built or parsed.
 */
using System.Collections.Generic;
using ExitGames.Client.Photon;
using Svelto.ServiceLayer;

internal sealed class ClanMemberRoleRequest : ServiceOperationBase<ClanMemberEntry[]>, IServiceRequest, IAnswerOnComplete<ClanMemberEntry[]>, IServiceRequest<ClanMemberRoleDependency>, IClanMemberRoleRequest
{

	private ClanMemberRoleDependency _queryGroupMembersRequest;

	public ClanMemberRoleRequest() : base(ObfuscatedStrings.GetString(1517147721), ObfuscatedStrings.GetString(1517147681), 0)
	{ }

	protected override byte GetOperationCode()
	{
		return 38;
	}

	protected override OperationRequest BuildOperationRequest()
	{
		Dictionary<byte, object> optParams;

		optParams = new Dictionary<byte, object>()
		{
			{ 1, _queryGroupMembersRequest.MemberName },
			{ 38, _queryGroupMembersRequest.Role },
		};

		return new OperationRequest
		{
			OperationCode = GetOperationCode(),
			Parameters = optParams,
		};
	}

	protected override ClanMemberEntry[] ParseResponse(OperationResponse response)
	{
		// A member absent from the cache is skipped rather than added, so only known entries
		// change.
		if (SocialCache.clanCache.ContainsKey(_queryGroupMembersRequest.MemberName))
			SocialCache.clanCache[_queryGroupMembersRequest.MemberName].SetRole(_queryGroupMembersRequest.Role);

		// Making someone leader also sets the current user to officer; the indexer requires the
		// current user's entry to be cached already.
		if (_queryGroupMembersRequest.Role == ClanRole.Leader)
		{
			SocialCache.clanCache[Authentication.User.Instance().Username].SetRole(ClanRole.Officer);//make current leader officer
		}
		return DictionaryCollectionExtensions.ToArray<string, ClanMemberEntry>(SocialCache.clanCache.Values);
	}

	public void Inject(ClanMemberRoleDependency queryGroupMembersRequest)
	{
		_queryGroupMembersRequest = queryGroupMembersRequest;
	}
}
