/*
 * Base class for handlers that filter messages for a notifications box view. SetView must run
 * before HandleMessage or BroadcastMessage, since both read the stored view. HandleMessage sends
 * generic component messages to OnGenericMessage and any other object to OnOtherMessage;
 * subclasses override these hooks.
 */
using Robocraft.GUI;

using UnityEngine;

internal abstract class ComponentMessageHandler
{
	protected Mothership.GUI.Social.NotificationsBoxView notificationsBoxView;

	protected ComponentMessageHandler() { }

	public virtual void OnViewCreated(UnityEngine.GameObject o) { }

	public void HandleMessage(object a)
	{
		if (a is Robocraft.GUI.GenericComponentMessage)
		{
			Robocraft.GUI.GenericComponentMessage genericComponentMessage2 = a as Robocraft.GUI.GenericComponentMessage;
			// A generic message is accepted when it targets this view by name, or when it has no
			// target and did not come from this view. This keeps the view's own untargeted
			// broadcasts from looping back to it. For example, an empty Target with an Originator
			// equal to the view's name is dropped.
			if (genericComponentMessage2.Target == this.notificationsBoxView.Name || string.IsNullOrEmpty(genericComponentMessage2.Target) && genericComponentMessage2.Originator != this.notificationsBoxView.Name)
			{
				this.OnGenericMessage(genericComponentMessage2);
			}
		}
		else
		{
			this.OnOtherMessage(a);
		}
	}

	public virtual void OnGenericMessage(Robocraft.GUI.GenericComponentMessage m) { }

	public virtual void OnOtherMessage(object a) { }

	public virtual void SetView(Mothership.GUI.Social.NotificationsBoxView view)
	{
		this.notificationsBoxView = view;
	}

	protected void BroadcastMessage(Robocraft.GUI.GenericComponentMessage message)
	{
		this.notificationsBoxView.BroadcastGenericMessage(message);
	}
}
