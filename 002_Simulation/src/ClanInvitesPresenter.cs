/*
 * Builds the clan invites panel from a view's templates. BindInvites names the item and header
 * templates and preallocates pooled copies of each. It then asks the GUI factory for the invitees
 * list and the decline-all button. The list is driven by one search context and fed data by the
 * other. It is anchored inside the view's container area. The three injected members must be set
 * before BindInvites runs.
 */
using Mothership;
using Robocraft.GUI;
using Svelto.IoC;
using UnityEngine;

internal sealed class ClanInvitesPresenter
{
	private GuiComponentFactory guiFactory;

	private GameObjectPool itemPool;

	private IContainer container;

	[Inject]
	internal GuiComponentFactory GuiFactory
	{
		get
		{
			return guiFactory;
		}
		private set
		{
			guiFactory = value;
		}
	}

	[Inject]
	internal GameObjectPool ItemPool
	{
		private get
		{
			return itemPool;
		}
		set
		{
			itemPool = value;
		}
	}

	[Inject]
	internal IContainer Container
	{
		private get
		{
			return container;
		}
		set
		{
			container = value;
		}
	}

	public void BindInvites(ClanInvitesView view, ClanSearchContext listContext, ClanSearchContext dataContext)
	{
		// The template name doubles as the pool key. It is set before preallocating and is passed
		// again when the list is given its item template.
		view.InviteesListItemTemplate.name = ObfuscatedStrings.GetString(1517032963);
		// 50 item entries are prepared up front, each created with injection from the container.
		// Headers get only 5, made by a separate pool call.
		ItemPool.Preallocate(view.InviteesListItemTemplate.name, 50, () => GameObjectPoolExtensions.AddGameObjectWithInjectionInto<IGenericListEntryView>(ItemPool, view.InviteesListItemTemplate, Container, true, true));
		view.InviteesListHeaderItemTemplate.name = ObfuscatedStrings.GetString(1517033953);
		ItemPool.Preallocate(view.InviteesListHeaderItemTemplate.name, 5, () => GameObjectPoolExtensions.AddGameObjectWithoutRecycle(ItemPool, view.InviteesListHeaderItemTemplate, true, true));
		BuildInviteesList(view, listContext, dataContext);
		BuildDeclineAllButton(view);
	}

	private void BuildDeclineAllButton(ClanInvitesView view)
	{
		ViewReferences references = GuiFactory.CreateElement(GUIComponentType.Button, null, view.DeclineAllButtonTemplate, true);
		references.EntityView.RenameGUIElement(ObfuscatedStrings.GetString(1517032999));
		references.EntityView.ApplyModifications();
		references.EntityData.ReparentOnly(view.gameObject.transform);
	}

	private void BuildInviteesList(ClanInvitesView view, ClanSearchContext listContext, ClanSearchContext dataContext)
	{
		ViewReferences references = GuiFactory.CreateList(ObfuscatedStrings.GetString(1517033321), listContext, view.InviteesListTemplate, true);
		// The `as` casts below assume the factory returned an expandable list component and
		// presenter. Any other type yields null, and these lines throw NullReferenceException.
		references.EntityView.RenameGUIElement(ObfuscatedStrings.GetString(1517032976));
		(references.EntityData as GenericExpandeableListComponentView).SetListItemTemplate(view.InviteesListItemTemplate.name, view.InviteesListItemTemplate);
		(references.EntityData as GenericExpandeableListComponentView).SetListItemHeader(view.InviteesListHeaderItemTemplate, view.InviteesListHeaderItemTemplate.name);
		(references.EntityView as ExpandableListPresenter<ResultEntry>).SetDataSource(dataContext);
		((IAnchorableUIElement)references.EntityData).AnchorThisElementUnder(view.InviteesListContainerArea.GetComponent<UIWidget>());
		references.EntityView.ApplyModifications();
	}
}
