/*
 * Fetches a clan's details and member list by name, then rebuilds the shared SocialCache from the
 * reply. Inject must set the clan name first, because BuildOperationRequest sends it as parameter
 * 31 under operation code 34. ParseResponse turns each member hashtable into an entry and reads
 * the rating, name, description and type. It then replaces the clan cache, rating, info and result
 * cache, and returns a snapshot of the same data.
 */
using ExitGames.Client.Photon;
using SocialServiceLayer.Photon;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

internal sealed class ClanListRequest : ServiceOperationBase<ClanMemberSnapshot>, Svelto.ServiceLayer.IServiceRequest, Svelto.ServiceLayer.IServiceRequest<string>, Svelto.ServiceLayer.IAnswerOnComplete<ClanMemberSnapshot>, ClanInfoRequest5
{
	public ClanListRequest() : base(ObfuscatedStrings.GetString(1517150184), ObfuscatedStrings.GetString(1517150156), ((byte)(0)))
	{
	}

	[global::System.Runtime.CompilerServices.SpecialName]
	protected override byte GetOperationCode()
	{
		return 34;
	}

	protected override global::ExitGames.Client.Photon.OperationRequest BuildOperationRequest()
	{
		System.Collections.Generic.Dictionary<byte, object> parameters;
		System.Collections.Generic.Dictionary<byte, object> parameterTable = new System.Collections.Generic.Dictionary<byte, object>();
		parameterTable.Add(((byte)(31)), ((object)clanName));
		parameters = parameterTable;
		return new global::ExitGames.Client.Photon.OperationRequest()
		{
			OperationCode = GetOperationCode(),
			Parameters = parameters,
		};
	}

	protected override ClanMemberSnapshot ParseResponse(global::ExitGames.Client.Photon.OperationResponse response)
	{
		global::ClanMemberEntry[] members;
		int memberIndex;
		int cacheIndex;
		// Parameter 36 holds one hashtable per member. The direct casts here and below throw if a
		// key is missing or holds another type.
		global::ExitGames.Client.Photon.Hashtable[] memberTables = ((global::ExitGames.Client.Photon.Hashtable[])(((System.Collections.Generic.Dictionary<byte, object>)(response.Parameters))[((byte)(36))]));
		members = new global::ClanMemberEntry[memberTables.Length];
		for (memberIndex = 0; memberIndex < memberTables.Length; memberIndex++)
		{
			global::ExitGames.Client.Photon.Hashtable memberTable = memberTables[memberIndex];
			members[memberIndex] = global::ClanMemberEntry.FromHashtable(memberTable);
		}

		float clanStat = ((float)(((System.Collections.Generic.Dictionary<byte, object>)(response.Parameters))[((byte)(51))]));
		string name = ((string)(((System.Collections.Generic.Dictionary<byte, object>)(response.Parameters))[((byte)(31))]));
		string description = ((string)(((System.Collections.Generic.Dictionary<byte, object>)(response.Parameters))[((byte)(32))]));
		// The type arrives as a boxed int, which is unboxed and then converted to ClanType.
		global::SocialServiceLayer.ClanType clanType = ((global::SocialServiceLayer.ClanType)((int)(((System.Collections.Generic.Dictionary<byte, object>)(response.Parameters))[((byte)(34))])));
		global::SocialServiceLayer.ClanInfo clanInfo = new global::SocialServiceLayer.ClanInfo(name, description, clanType, members.Length);
		// The cache is replaced, not merged, so members absent from this reply disappear. Add
		// throws if two members share a name.
		global::SocialCache.clanCache = new System.Collections.Generic.Dictionary<string, ClanMemberEntry>();
		for (cacheIndex = 0; cacheIndex < members.Length; cacheIndex++)
		{
			global::ClanMemberEntry member = members[cacheIndex];
			global::SocialCache.clanCache.Add(member.Name, member);
		}

		global::SocialCache.clanRating = clanStat;
		global::SocialCache.clanInfo = clanInfo;
		// Any stored results are discarded whenever a clan list arrives.
		global::SocialCache.resultCache = new System.Collections.Generic.Dictionary<string, ResultEntry>();
		return new ClanMemberSnapshot(clanInfo, members, clanStat);
	}

	public void Inject(string name)
	{
		clanName = name;
	}

	private string clanName;
}
