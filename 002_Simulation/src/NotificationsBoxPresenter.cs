/*
 * Attaches a notifications controller to a NotificationsBoxView according to the view's box type.
 * For the Clan and Friend types, Install names the view and creates the controller through the
 * container so its dependencies are injected. It then registers the controller for framework
 * destruction and links view and controller in both directions. Any other type leaves the view
 * untouched.
 */
using Mothership.GUI.Social;
using Svelto.Context;
using Svelto.IoC;
using UnityEngine;

internal sealed class NotificationsBoxPresenter : ViewInstaller
{
	private IContainer container;

	private IContextNotifer contextNotifier;

	public NotificationsBoxPresenter()
	{
	}

	[Inject]
	internal IContainer Container
	{
		private get
		{
			return this.container;
		}
		set
		{
			this.container = value;
		}
	}

	[Inject]
	internal IContextNotifer ContextNotifier
	{
		private get
		{
			return this.contextNotifier;
		}
		set
		{
			this.contextNotifier = value;
		}
	}

	public void Install(GameObject viewObject)
	{
		NotificationsBoxView component = viewObject.GetComponent<NotificationsBoxView>();
		NotificationsBoxType notificationsBoxType = component.notificationsBoxType;
		switch (notificationsBoxType)
		{
		case NotificationsBoxType.Clan:
		{
			component.SetViewName(ObfuscatedStrings.GetString(1517030643));
			// Container.Inject fills the new instance's injected members before the controller is
			// handed to the view.
			ClanNotificationsPresenter clanController = this.Container.Inject<ClanNotificationsPresenter>(new ClanNotificationsPresenter());
			this.ContextNotifier.AddFrameworkDestructionListener(clanController);
			component.InjectController(clanController);
			clanController.SetView(component);
			break;
		}
		case NotificationsBoxType.Friend:
		{
			component.SetViewName(ObfuscatedStrings.GetString(1517038256));
			vr friendController = this.Container.Inject<vr>(new vr());
			this.ContextNotifier.AddFrameworkDestructionListener(friendController);
			component.InjectController(friendController);
			friendController.SetView(component);
			break;
		}
		}
	}
}
