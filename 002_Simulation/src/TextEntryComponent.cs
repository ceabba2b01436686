/*
 * Links a GenericTextEntryComponentView to the screen's message flow: HandleMessage turns refresh
 * and focus messages into view calls, and the submit and notify methods bubble messages up
 * carrying this component's name. SetView must supply a view of that type before any message
 * arrives.
 */
using Mothership;
using Robocraft.GUI;
using UnityEngine;

internal sealed class TextEntryComponent : ScreenComponentBase
{
	private GenericTextEntryComponentView _view;

	/// <summary>
	/// Index handed to the presenter's ConvertKeyToType when a refresh loads the start value; set
	/// through SetComponentIndex.
	/// </summary>
	private int _componentIndex;

	public TextEntryComponent()
	{
	}

	public override IComponentView GetView()
	{
		return _view;
	}

	public override void HandleMessage(GenericComponentMessage message)
    {
		if (message.Message == MessageType.RefreshData) {
			if (GetPresenter() != null) {
				// With no presenter a refresh changes nothing; priority 0 clears the field, any
				// other priority loads the value at _componentIndex.
				if (GetPresenter().GetPriority() != 0) {
					string startValue = GetPresenter().ConvertKeyToType<string>(_componentIndex);
					_view.SetTextEntryStartValue(startValue);
				} else {
					_view.SetTextEntryStartValue(string.Empty);
				}
			}
		} else if (message.Message == MessageType.SetFocus) {
			_view.ChangeTextEntryFocus(true);
		} else if (message.Message == MessageType.SetUnfocus) {
			_view.ChangeTextEntryFocus(false);
		}
		// Every message, handled here or not, reaches the base class afterwards.
		base.HandleMessage(message);
	}

	internal void SetComponentIndex(int index)
	{
		_componentIndex = index;
	}

	public void SubmitEntry(string text)
	{
        _view.BubbleMessageUp(new GenericComponentMessage(
            MessageType.TextEntrySubmitted, 
            string.Empty, 
            GetName(), 
            new StringDataContainer2(text)));
	}

    internal void NotifyFocused()
    {
        // Focus messages pass the name as the second argument, while submit and change messages
        // pass it third, with the text in a StringDataContainer2.
        _view.BubbleMessageUp(new GenericComponentMessage(
                MessageType.OnFocus, 
                GetName(), 
                string.Empty));
    }

    internal void NotifyUnfocused()
    {
        _view.BubbleMessageUp(new GenericComponentMessage(
                MessageType.OnUnfocus, 
                GetName(), 
                string.Empty));
    }

	public void NotifyTextChanged(string text)
	{
        _view.BubbleMessageUp(new GenericComponentMessage(
            MessageType.TextEntryChanged, 
            string.Empty, 
            GetName(), 
            new StringDataContainer2(text)));
	}

	public override void SetView(IComponentView view)
	{
		// A view of another type leaves _view null, and later calls on it throw.
		_view = (view as GenericTextEntryComponentView);
	}

	public void HandleSocialMessage(SocialMessage message)
	{
		if (message.messageDispatched == SocialMessageType.ClanScreenClosed) {
			_view.ChangeTextEntryFocus(false);
		}
	}
}
