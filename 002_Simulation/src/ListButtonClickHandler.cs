/*
 * Presents an expandable list capped at 210 items and intercepts button clicks from its own rows.
 * A click on a header row toggles that header. A click on any other row is consumed and sent up
 * the view hierarchy again as a new message that now carries the row's index. All other message
 * types go to the base presenter unchanged.
 */
using Robocraft.GUI;

internal sealed class ListButtonClickHandler : ExpandableListPresenter<ComponentViewData>
{
    public override int GetComponentId()
    {
        return 0;
    }

    public override int GetMaxItems()
    {
        return 210;
    }

    public override void HandleMessage(GenericComponentMessage message)
    {
        if (message.Message != MessageType.ButtonWithinListClicked)
        {
            // Any message type other than a button click is left entirely to the base class.
            base.HandleMessage(message);
            return;
        }

        FriendListEntryDataContainer.FriendListEntryData entry = message.Data.UnpackData<FriendListEntryDataContainer.FriendListEntryData>();
        // Clicks from rows this list does not own are ignored but not consumed, so other handlers
        // can still receive them.
        if (!OwnedObjectList.IsThisGameObjectOneOfMine(entry.View))
        {
            return;
        }

        // Consumed before re-bubbling, so the original click does not keep travelling alongside
        // the new message.
        message.Consume();
        int index = OwnedObjectList.GetIndexOfGameObjectInList(entry.View);

        // The index comes from this list's ownership records, and the header check also depends on
        // the current item count and the 210-item cap.
        if (IsHeaderAt(index, itemCount, GetMaxItems()))
        {
            ToggleHeader(index);
        }
        else
        {
            (GetView() as GenericComponentViewBase).BubbleMessageUp(new GenericComponentMessage(MessageType.ButtonWithinListClicked, string.Empty, GetName(), new FriendListEntryDataContainer(entry.View, index, entry.FriendInfo, entry.Name)));
        }
    }
}
