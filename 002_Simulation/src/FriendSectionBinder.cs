internal sealed class FriendSectionBinder
{
	public void Bind(FriendListView view, FriendListPresenter friendList, FriendOnlineCounter coreDetails)
	{
		view.SetDataSources(friendList, coreDetails);
	}
}
