using Robocraft.GUI;
using Svelto.SignalChain;
using UnityEngine;

internal sealed class FriendListEntryView : MonoBehaviour, IGenericListEntryView
{
	public UILabel nameLabel;

	public UILabel statusLabel;

	private Friend _friend;

	public void UpdateData(object data)
	{
		ComponentViewData viewData = (ComponentViewData)data;
		_friend = viewData.friend;
		nameLabel.text = viewData.name;
		statusLabel.text = viewData.statusText;
	}

	public void Default()
	{
		_friend = null;
		nameLabel.text = string.Empty;
		statusLabel.text = string.Empty;
	}

	public void OnButtonClicked()
	{
		string buttonName = UIButton.current.name;
		new BubbleSignal<GenericListComponentView>(transform).Dispatch(new GenericComponentMessage(MessageType.ButtonWithinListClicked, string.Empty, buttonName, new FriendListEntryDataContainer(this, _friend, buttonName)));
	}
}
