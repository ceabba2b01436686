/*
 * Builds the clan search screen from the templates held by a SearchClansView.
 * InitializeClanSearchView first registers a pool of list items under the item template's name. It
 * then builds the clan list with its load-more button, and last the search text field. The
 * injected factory, pool and container must be set before that call. The pooled item factory also
 * reads the pool and container back through its owner whenever it creates an item.
 */
using Robocraft.GUI;
using Svelto.IoC;
using System;
using UnityEngine;

internal sealed class ClanSearchViewController
{
	public ClanSearchViewController()
	{
	}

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
	internal GameObjectPool ClanItemPool
	{
		private get
		{
			return clanItemPool;
		}

		set
		{
			clanItemPool = value;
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

	public void InitializeClanSearchView(Mothership.SearchClansView view, ClanSearchContext context)
	{
		ClanSearchViewController.ClanItemFactory factory = new global::ClanSearchViewController.ClanItemFactory();
		factory.searchView = view;
		factory.owner = this;
		// Renamed before use because two keys rely on this name: the pool key and the list's item
		// template key. Renaming after Preallocate would leave those two keys different.
		factory.searchView.ClanListItemTemplate.name = ObfuscatedStrings.GetString(1517045516);
		// Creates 200 items up front, each produced by the factory's CreateClanListItem.
		ClanItemPool.Preallocate(factory.searchView.ClanListItemTemplate.name, 200, new System.Func<UnityEngine.GameObject>(factory.CreateClanListItem));
		this.BuildClanList(factory.searchView, context);
		this.BuildSearchTextEntry(factory.searchView);
	}

	private void BuildSearchTextEntry(Mothership.SearchClansView view)
	{
		ViewReferences textEntry = GuiFactory.CreateElement(Robocraft.GUI.GUIComponentType.TextEntry, null, view.SearchTextEntryTemplate, true);
		textEntry.EntityView.RenameGUIElement(ObfuscatedStrings.GetString(1517037608));
		((IAnchorableUIElement)(textEntry.EntityData)).AnchorThisElementUnder(((UIRect)(view.SearchTextEntryContainerArea.GetComponent<UIWidget>())));
		textEntry.EntityView.ApplyModifications();
	}

	private void BuildClanList(Mothership.SearchClansView view, ClanSearchContext context)
	{
		// The button is created before the list so it can be handed to the list. After the list is
		// anchored, it is moved under the list's transform.
		ViewReferences loadMoreButton = GuiFactory.CreateElement(Robocraft.GUI.GUIComponentType.Button, null, view.LoadMoreButtonTemplate, true);
		(loadMoreButton.EntityView as GuiComponent).RenameGUIElement(ObfuscatedStrings.GetString(1517037653));
		(loadMoreButton.EntityView as GuiComponent).ApplyModifications();
		ViewReferences clanList = GuiFactory.CreateList(ObfuscatedStrings.GetString(1517033367), context, view.ClanListTemplate, true);
		clanList.EntityView.RenameGUIElement(ObfuscatedStrings.GetString(1517037625));
		((Robocraft.GUI.GenericListComponentView)(clanList.EntityData)).SetListItemTemplate(view.ClanListItemTemplate.name, view.ClanListItemTemplate);
		((Robocraft.GUI.ClanSearchListComponentView)(clanList.EntityData)).SetLoadMoreItemsButton(loadMoreButton.ViewObject);
		// The list is anchored under the container area's UIWidget, which is cast to UIRect.
		UIRect containerArea = view.ClanListContainerArea.GetComponent<UIWidget>();
		((IAnchorableUIElement)(clanList.EntityData)).AnchorThisElementUnder(containerArea);
		((Robocraft.GUI.GenericButtonComponentView)(loadMoreButton.EntityData)).ReparentOnly(clanList.ViewObject.transform);
		clanList.EntityView.ApplyModifications();
	}

	private GuiComponentFactory guiFactory;

	private GameObjectPool clanItemPool;

	private IContainer container;

	/// <summary>
	/// Holds the view and the owning controller, so the pool can create more items after
	/// InitializeClanSearchView has returned.
	/// </summary>
	private sealed class ClanItemFactory
	{
		public ClanItemFactory()
		{
		}

		internal UnityEngine.GameObject CreateClanListItem()
		{
			// Uses the owner's pool and container, so both injected properties must still be set
			// whenever the pool asks for a new item.
			return GameObjectPoolExtensions.AddGameObjectWithInjectionInto<Robocraft.GUI.IGenericListEntryView>(owner.ClanItemPool, searchView.ClanListItemTemplate, owner.Container, true, true);
		}

		internal Mothership.SearchClansView searchView;

		internal ClanSearchViewController owner;
	}
}
