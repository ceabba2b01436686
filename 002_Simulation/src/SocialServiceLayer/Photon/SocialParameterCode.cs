/*
 * Byte keys naming each field in social payloads. Values run from 0 to 17, then InviterName is 19,
 * then Settings starts a run from 30 to 64.
 */
using System;

namespace SocialServiceLayer.Photon
{
	public enum SocialParameterCode : byte
	{
		Guid,
		UserName,
		IsOnline,
		Status,
		Count,
		FriendList,
		CustomAvatar,
		UserList,
		UserExists,
		AvatarInfo,
		InviteAccepted,
		InQueue,
		UserName2,
		UseCustomAvatar,
		AvatarId,
		PlatoonMember,
		PlatoonId,
		PlatoonLeader,
		/// <summary>
		/// PlatoonLeader is 17, so the explicit 19 leaves 18 unassigned.
		/// </summary>
		InviterName = 19,
		/// <summary>
		/// Settings restarts the count at 30, so ClanName is 31 and GetXPMultiplierForBrawl is 64.
		/// </summary>
		Settings = 30,
		ClanName,
		ClanDescription,
		ClanAvatar,
		ClanType,
		ClanSize,
		ClanMembers,
		ClanMemberState,
		ClanMemberRank,
		SearchString,
		DaysSinceActive,
		/// <summary>
		/// StartRange is 41 and EndRange is 43, with Clans at 42 between them. Moving any one of
		/// them renumbers the others.
		/// </summary>
		StartRange,
		Clans,
		EndRange,
		NewClanName,
		ClanLeader,
		HasReclaimedSeasonReward,
		SeasonRobitsReward,
		SeasonXP,
		SeasonMonth,
		NewRobitsTotal,
		XPToRobitsConversionRatio,
		THISONECANBEREUSED,
		THISONECANALSOBEREUSED,
		AverageSeasonXPForEveryone,
		ClansTotalSeasonXP,
		OldSeasonXP,
		NewSeasonXP,
		XPRewardBase,
		XPRewardPremiumPart,
		HasNewPreviousBattleResults,
		XPRewardPartyPart,
		PlayerXPInputsForDistribution,
		SeasonYear,
		GetXPMultiplierForBrawl
	}
}
