namespace SocialServiceLayer
{
	internal interface IClanMemberListSortingData
	{
		bool OnlineStatus { get; }

		bool IsInvited { get; }

		int SeasonXP { get; }
	}
}
