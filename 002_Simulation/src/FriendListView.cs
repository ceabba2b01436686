using Mothership;

internal sealed class FriendListView : FriendSectionViewBase
{
	internal FriendListPresenter FriendList { get; private set; }

	internal ClanSearchContext CoreDetails { get; private set; }

	internal void SetDataSources(FriendListPresenter friendList, ClanSearchContext coreDetails)
	{
		FriendList = friendList;
		CoreDetails = coreDetails;
	}
}
