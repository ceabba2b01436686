internal sealed class FriendSectionBinder
{
	public void Bind(FriendListView view, FriendListPresenter friendList, CoreDetailsPresenter coreDetails)
	{
		view.SetDataSources(friendList, coreDetails);
	}
}
