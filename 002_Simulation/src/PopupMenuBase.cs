using Robocraft.GUI;
using UnityEngine;

internal abstract class PopupMenuBase
{
	protected GenericPopupMenuView popupView;

	protected GenericPopupMenuView View
	{
		get { return popupView; }
	}

	internal void AttachView(GenericPopupMenuView view)
	{
		popupView = view;
		view.SetMenu(this);
		OnViewCreated(view);
	}

	internal virtual void OnViewCreated(GenericPopupMenuView view)
	{
	}

	internal void OnMessage(object message)
	{
		if (message is GenericComponentMessage)
		{
			OnGenericMessage((GenericComponentMessage)message);
		}
		else
		{
			OnPayloadReceived(message);
		}
	}

	internal virtual void OnGenericMessage(GenericComponentMessage message)
	{
	}

	internal virtual void OnPayloadReceived(object payload)
	{
	}

	internal virtual void OnBackPressed()
	{
	}

	protected void SetMenuPosition(Vector3 position)
	{
		popupView.SetPosition(position);
	}

	protected void AddMenuItem(string label, string itemName)
	{
		popupView.AddItem(label, itemName);
	}

	protected void ClearMenuItems()
	{
		popupView.ClearItems();
	}

	protected virtual void ShowPopupMenu()
	{
		popupView.Show();
	}

	public virtual void Hide()
	{
		popupView.Hide();
	}
}
