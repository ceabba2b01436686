using Robocraft.GUI;

internal sealed class uv : ExpandableListPresenter<ResultEntry>
{
	public override void HandleMessage(GenericComponentMessage message)
	{
		if (message.Message == MessageType.ButtonWithinListClicked && message.Originator != this.GetName())
		{
			ListEntryDataContainer.ListEntryData entryData = message.Data.UnpackData<ListEntryDataContainer.ListEntryData>();
			if (this.listView.IsThisGameObjectOneOfMine(entryData.View))
			{
				message.Consume();
				int indexOfGameObjectInList = this.listView.GetIndexOfGameObjectInList(entryData.View);
				if (this.IsHeaderAt(indexOfGameObjectInList, this.currentPage, this.GetMaxItems()))
				{
					this.ToggleHeader(indexOfGameObjectInList);
					return;
				}
				(this.GetView() as GenericComponentViewBase).BubbleMessageUp(new GenericComponentMessage(MessageType.ButtonWithinListClicked, string.Empty, this.GetName(), new ListEntryDataContainer(entryData.View, indexOfGameObjectInList, entryData.Text, message.Originator)));
				return;
			}
		}
		base.HandleMessage(message);
	}
}
