/*
 * Presents the clan member list, capped at 100 rows, and after each refresh tells its view whether
 * fewer than ten members are accepted. Button clicks from its own rows are consumed and sent
 * upward again, tagged with the row index and this presenter's name.
 */
using Robocraft.GUI;

internal sealed class ClanMembersListPresenter : ExpandableListPresenter<ClanMemberSortingData>
{
	public override int GetComponentId()
	{
		return 0;
	}

	public override int GetMaxItems()
	{
		return 100;
	}

	protected override void RefreshContents()
	{
		base.RefreshContents();
		int memberCount = 0;
		// The loop bound is the data source's GetPriority value; each index is converted to its
		// sorting data to reach the member.
		for (int i = 0; i < this.GetDataSource().GetPriority(); i++)
		{
			ClanMemberEntry member = this.GetDataSource().ConvertKeyToType<ClanMemberSortingData>(i).member;
			// Only Accepted members count. Example: 9 accepted and 3 other statuses is 9, so the
			// under-ten notice shows.
			if (member.GetMembershipStatus() == MembershipStatus.Accepted)
			{
				memberCount++;
			}
		}
		if (memberCount < 10)
		{
			(this.listView as ClanPlayersListComponentView).ShowLessThanTenMembers(true);
		}
		else
		{
			(this.listView as ClanPlayersListComponentView).ShowLessThanTenMembers(false);
		}
	}

	public override void HandleMessage(GenericComponentMessage message)
	{
		MessageType messageType = message.Message;
		// Clicks whose originator equals the looked-up string skip this handling and go straight
		// to the base handler.
		if (messageType == MessageType.ButtonWithinListClicked && message.Originator != ObfuscatedStrings.GetString(1517033849))
		{
			ListEntryDataContainer.ListEntryData entryData = message.Data.UnpackData<ListEntryDataContainer.ListEntryData>();
			if (this.listView.IsThisGameObjectOneOfMine(entryData.View))
			{
				int indexOfGameObjectInList = this.listView.GetIndexOfGameObjectInList(entryData.View);
				// Marked consumed before bubbling, and the return below keeps the base handler
				// from also seeing it.
				message.Consume();
				(this.GetView() as GenericComponentViewBase).BubbleMessageUp(new GenericComponentMessage(MessageType.ButtonWithinListClicked, string.Empty, this.GetName(), new ListEntryDataContainer(entryData.View, indexOfGameObjectInList, entryData.Text, message.Originator)));
				return;
			}
		}
		base.HandleMessage(message);
	}
}
