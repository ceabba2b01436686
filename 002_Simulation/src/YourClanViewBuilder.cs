/*
 * Builds the your-clan panel from template objects placed in the view. BuildYourClanView first
 * names the list item and header templates and preallocates pools under those names. It then
 * builds the player list, which looks up its templates by the same names, and then the labels,
 * text entry, pop-up, image and buttons. Each element follows one pattern: create it from a
 * template with an optional data provider, rename it, apply modifications, and reparent it under
 * the template's parent. Data-driven elements also get an index choosing which field they show.
 */
using Robocraft.GUI;
using Svelto.IoC;

internal sealed class YourClanViewBuilder
{
	[Inject]
	internal GuiComponentFactory GuiFactory { get; private set; }

	[Inject]
	internal GameObjectPool PlayerListPool { private get; set; }

	[Inject]
	internal IContainer Container { private get; set; }

	public void BuildYourClanView(Mothership.YourClanView view, ClanSearchContext GUIBoxLabelTemplatesProvider, ClanSearchContext GUIBoxLabelTemplatesProvider2, ClanSearchContext playerListTemplateProvider, ClanSearchContext templateProvider)
	{
		// The name serves as the pool key and is also passed to SetListItemTemplate, so it must be
		// set before preallocating and before building the list.
		view.PlayerListItemTemplate.name = "ClanPlayerListItem";
		// 50 list entries are created up front, each receiving injection from Container.
		PlayerListPool.Preallocate(view.PlayerListItemTemplate.name, 50, () => PlayerListPool.AddGameObjectWithInjectionInto<IGenericListEntryView>(view.PlayerListItemTemplate, Container));
		view.PlayerListHeaderItemTemplate.name = "ClanPlayerListHeaderItem";
		// 5 header objects are created up front, added without recycling.
		PlayerListPool.Preallocate(view.PlayerListHeaderItemTemplate.name, 5, () => PlayerListPool.AddGameObjectWithoutRecycle(view.PlayerListHeaderItemTemplate));
		SetupPlayerListTemplate(view, playerListTemplateProvider, templateProvider);
		SetDescriptionField(view, GUIBoxLabelTemplatesProvider, GUIBoxLabelTemplatesProvider2);
	}

	/// <summary>
	/// Text labels bound to the first provider pick a field by data index: name 0, description 1,
	/// invite status 2, season experience 3, season robots 4, clan size 5. The description tooltip
	/// label reuses index 1.
	/// </summary>
	private void SetDescriptionField(Mothership.YourClanView view, ClanSearchContext GUIBoxLabelTemplatesProvider, ClanSearchContext GUIBoxLabelTemplatesProvider2)
	{
		ViewReferences result = GuiFactory.CreateElement(GUIComponentType.TextLabel, GUIBoxLabelTemplatesProvider, view.yourclanDescriptionTextLabelTemplate, false);
		result.EntityView.RenameGUIElement("Clans_YourClanDescriptionLabel");
		result.EntityView.ApplyModifications();
		result.EntityData.ReparentOnly(view.yourclanDescriptionTextLabelTemplate.transform.parent);
		(result.EntityView as GenericTextLabelComponent).SetDataIndex(1);
		// The description text entry is set with component index 1 rather than a data index.
		result = GuiFactory.CreateElement(GUIComponentType.TextEntry, GUIBoxLabelTemplatesProvider, view.yourclanDescriptionTextEntryTemplate, false);
		result.EntityView.RenameGUIElement("Clans_YourClanDescriptionTextBoxLabel");
		result.EntityView.ApplyModifications();
		result.EntityData.ReparentOnly(view.yourclanDescriptionTextEntryTemplate.transform.parent);
		(result.EntityView as TextEntryComponent).SetComponentIndex(1);
		result = GuiFactory.CreateElement(GUIComponentType.TextLabel, GUIBoxLabelTemplatesProvider, view.yourclanNameTextLabelTemplate, false);
		result.EntityView.RenameGUIElement("Clans_YourClanNameLabel");
		result.EntityView.ApplyModifications();
		result.EntityData.ReparentOnly(view.yourclanNameTextLabelTemplate.transform.parent);
		(result.EntityView as GenericTextLabelComponent).SetDataIndex(0);
		result = GuiFactory.CreateElement(GUIComponentType.TextLabel, GUIBoxLabelTemplatesProvider, view.yourclanInviteStatusTemplate, false);
		result.EntityView.RenameGUIElement("Clans_PreferencesToJoin_Label");
		result.EntityView.ApplyModifications();
		result.EntityData.ReparentOnly(view.yourclanInviteStatusTemplate.transform.parent);
		(result.EntityView as GenericTextLabelComponent).SetDataIndex(2);
		// The pop-up list starts with index 2 selected.
		result = GuiFactory.CreateElement(GUIComponentType.PopUpList, GUIBoxLabelTemplatesProvider, view.yourclanInviteStatusPopUpListTemplate, false);
		result.EntityView.RenameGUIElement("Clans_YourClanTagPopUpList");
		result.EntityView.ApplyModifications();
		result.EntityData.ReparentOnly(view.yourclanInviteStatusPopUpListTemplate.transform.parent);
		(result.EntityView as ClanTypePopUp).SetSelectedIndex(2);
		// Only the avatar image reads from the second provider.
		result = GuiFactory.CreateElement(GUIComponentType.Image, GUIBoxLabelTemplatesProvider2, view.yourclanAvatarImageTemplate, false);
		result.EntityView.RenameGUIElement("Clans_YourClanAvatarImageView");
		result.EntityView.ApplyModifications();
		result.EntityData.ReparentOnly(view.yourclanAvatarImageTemplate.transform.parent);
		// The buttons and the error label are built with no data provider.
		result = GuiFactory.CreateElement(GUIComponentType.Button, null, view.yourclanUploadAvatarImageButtonTemplate, false);
		result.EntityView.RenameGUIElement("Clans_YourClanChangeAvatarButton");
		result.EntityView.ApplyModifications();
		result.EntityData.ReparentOnly(view.yourclanUploadAvatarImageButtonTemplate.transform.parent);
		result = GuiFactory.CreateElement(GUIComponentType.Button, null, view.LeaveButtonTemplate, false);
		result.EntityView.RenameGUIElement("Clans_YourClanLeaveButton");
		result.EntityView.ApplyModifications();
		result.EntityData.ReparentOnly(view.LeaveButtonTemplate.transform.parent);
		result = GuiFactory.CreateElement(GUIComponentType.Button, null, view.JoinButtonTemplate, false);
		result.EntityView.RenameGUIElement("Clans_YourClanSaveInfoButton");
		result.EntityView.ApplyModifications();
		result.EntityData.ReparentOnly(view.JoinButtonTemplate.transform.parent);
		result = GuiFactory.CreateElement(GUIComponentType.Button, null, view.InviteButtonTemplate, false);
		result.EntityView.RenameGUIElement("Clans_YourClanInviteButton");
		result.EntityView.ApplyModifications();
		result.EntityData.ReparentOnly(view.InviteButtonTemplate.transform.parent);
		result = GuiFactory.CreateElement(GUIComponentType.TextLabel, null, view.ErrorLabelTemplate, false);
		result.EntityView.RenameGUIElement("Clans_YourClanErrorLabel");
		result.EntityView.ApplyModifications();
		result.EntityData.ReparentOnly(view.ErrorLabelTemplate.transform.parent);
		result = GuiFactory.CreateElement(GUIComponentType.TextLabel, GUIBoxLabelTemplatesProvider, view.seasonExperienceLabelTemplate, false);
		result.EntityView.RenameGUIElement("Clans_YourClanSeasonExperienceLabel");
		result.EntityView.ApplyModifications();
		result.EntityData.ReparentOnly(view.seasonExperienceLabelTemplate.transform.parent);
		(result.EntityView as GenericTextLabelComponent).SetDataIndex(3);
		result = GuiFactory.CreateElement(GUIComponentType.TextLabel, GUIBoxLabelTemplatesProvider, view.seasonRobitsLabelTemplate, false);
		result.EntityView.RenameGUIElement("Clans_YourClanSeasonRobotsLabel");
		result.EntityView.ApplyModifications();
		result.EntityData.ReparentOnly(view.seasonRobitsLabelTemplate.transform.parent);
		(result.EntityView as GenericTextLabelComponent).SetDataIndex(4);
		result = GuiFactory.CreateElement(GUIComponentType.TextLabel, GUIBoxLabelTemplatesProvider, view.clanSizeLabelTemplate, false);
		result.EntityView.RenameGUIElement("Clans_YourClanSizeLabel");
		result.EntityView.ApplyModifications();
		result.EntityData.ReparentOnly(view.clanSizeLabelTemplate.transform.parent);
		(result.EntityView as GenericTextLabelComponent).SetDataIndex(5);
		result = GuiFactory.CreateElement(GUIComponentType.TextLabel, GUIBoxLabelTemplatesProvider, view.yourclanDescriptionTooltipTextLabelTemplate, false);
		result.EntityView.RenameGUIElement("Clans_YourClan_Description_Tooltip");
		result.EntityView.ApplyModifications();
		result.EntityData.ReparentOnly(view.yourclanDescriptionTooltipTextLabelTemplate.transform.parent);
		(result.EntityView as GenericTextLabelComponent).SetDataIndex(1);
	}

	/// <summary>
	/// The list is created with playerListTemplateProvider but reads its data from
	/// templateProvider. Its EntityData is used in turn as a list, an expandable list, a clan
	/// player list and an anchorable element, so the created component must implement all of these.
	/// ApplyModifications runs last, after the item template, header, data source, warning object
	/// and anchor are set.
	/// </summary>
	private void SetupPlayerListTemplate(Mothership.YourClanView view, ClanSearchContext playerListTemplateProvider, ClanSearchContext templateProvider)
	{
		ViewReferences result = GuiFactory.CreateList(ObfuscatedStrings.GetString(1517033340), playerListTemplateProvider, view.PlayerListTemplate, true);
		result.EntityView.RenameGUIElement("Clans_PlayerList");
		(result.EntityData as GenericListComponentView).SetListItemTemplate(view.PlayerListItemTemplate.name, view.PlayerListItemTemplate);
		(result.EntityData as GenericExpandeableListComponentView).SetListItemHeader(view.PlayerListHeaderItemTemplate, view.PlayerListHeaderItemTemplate.name);
		(result.EntityView as ExpandableListPresenter<ClanMemberSortingData>).SetDataSource(templateProvider);
		(result.EntityData as ClanPlayersListComponentView).SetWarningMessageGO(view.LessThanTenMembersWarningMessage);
		(result.EntityData as IAnchorableUIElement).AnchorThisElementUnder(view.PlayerListContainerArea.GetComponent<UIWidget>());
		result.EntityView.ApplyModifications();
	}
}
