using Robocraft.GUI;
using SocialServiceLayer;

internal sealed class chw : ComponentBase<ClanInfo>
{
	public override int GetMaxItems()
	{
		return 200;
	}

	public override void HandleMessage(GenericComponentMessage message)
	{
		if (message.Message == MessageType.ButtonWithinListClicked && message.Originator != this.GetName())
		{
			ListEntryDataContainer.ListEntryData entryData = message.Data.UnpackData<ListEntryDataContainer.ListEntryData>();
			if (this.listView.IsThisGameObjectOneOfMine(entryData.View))
			{
				int indexOfGameObjectInList = this.listView.GetIndexOfGameObjectInList(entryData.View);
				message.Consume();
				(this.GetView() as GenericComponentViewBase).BubbleMessageUp(new GenericComponentMessage(MessageType.ButtonWithinListClicked, string.Empty, this.GetName(), new ListEntryDataContainer(entryData.View, indexOfGameObjectInList, entryData.Text, message.Originator)));
				return;
			}
		}
		base.HandleMessage(message);
	}
}
