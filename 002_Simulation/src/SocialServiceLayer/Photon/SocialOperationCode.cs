/*
 * Social request codes as bytes, in numbered blocks: friends 0 to 6, platoon 10 to 19, settings 24
 * and 25, chat and clans 30 to 46, and season rewards 50 to 57.
 */
namespace SocialServiceLayer.Photon
{
	public enum SocialOperationCode : byte
	{
		InviteFriend,
		AcceptFriend,
		DeclineFriend,
		RemoveFriend,
		RequestFriendList,
		CancelFriendInvite,
		MyAvatarHasChanged,
		/// <summary>
		/// MyAvatarHasChanged is 6, so 7 to 9 are unassigned.
		/// </summary>
		InviteToPlatoon = 10,
		AcceptPlatoonInvite,
		DeclinePlatoonInvite,
		LeavePlatoon,
		KickFromPlatoon,
		/// <summary>
		/// KickFromPlatoon is 14, so the explicit 17 skips 15 and 16.
		/// </summary>
		SetPlatoonMemberStatus = 17,
		GetPlatoonData,
		GetPlatoonInvites,
		GetSettings = 24,
		SetSetting,
		StartFriendChat = 30,
		CreateClan,
		SearchClans,
		GetClanInfo,
		JoinClan,
		InviteToClan,
		AcceptClanInvite,
		DeclineClanInvite,
		ChangeClanMemberRank,
		GetClanInvites,
		LeaveClan,
		RemoveFromClan,
		ChangeClanData,
		GetMyClanInfo,
		DeclineAllClanInvites,
		CancelClanInvite,
		RenameClan,
		/// <summary>
		/// RenameClan is 46, so the season reward block restarts at 50.
		/// </summary>
		FetchSeasonRewards = 50,
		ReclaimSeasonRewardsRequest,
		ValidateSeasonRewardsRequest,
		GetNewPreviousBattleRewardsRequest,
		HasNewPreviousBattleRewardsRequest,
		SeenPreviousBattleRewardsRequest,
		DistributePostBattleXPUpdatesRequest,
		PollClanExperience
	}
}
