using Robocraft.GUI;
using Svelto.IoC;

internal sealed class FriendSectionBinder
{
	[Inject]
	internal GuiComponentFactory GuiFactory { private get; set; }

	public void Bind(FriendListView view, FriendListPresenter friendList, FriendOnlineCounter coreDetails)
	{
		view.SetDataSources(friendList, coreDetails);
		ViewReferences result = GuiFactory.CreateList(FriendListRegistrar.friendListViewKey, friendList, view.friendListTemplate, false);
		result.EntityView.RenameGUIElement("SocialNotifications");
		(result.EntityData as GenericListComponentView).SetListItemTemplate(view.friendListItemTemplate.name, view.friendListItemTemplate);
		(result.EntityData as GenericExpandeableListComponentView).SetListItemHeader(view.friendListHeaderTemplate, view.friendListHeaderTemplate.name);
		(result.EntityView as ExpandableListPresenter<ComponentViewData>).SetDataSource(friendList);
		result.EntityView.ApplyModifications();
	}
}
