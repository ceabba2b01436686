// The garage scene (the lobby): the views under its context, each with the fields the garage's code reads and joined
// to its presenter as the scene joins it, and the prefabs the garage builds by name. The player is signed in ("player", the
// battle roots' name): sign-in stops on its hidden key, and the slots' thumbnails are named after the user.
using Fabric;
using Mothership;
using Mothership.GUI;
using Mothership.Inventory;
using Mothership.Recycler;
using UnityEngine;
using static SceneObjects;

public static class GarageScene
{
    public static void Load()
    {
        GameObject context = Root("EditorContext");
        LoadObjects(context);
        context.AddComponent<EditorContext>();
    }

    public static void LoadObjects(GameObject context)
    {
        Authentication.User.Instance().Username = "player";
        GarageSceneLobby.Load(context);
        Add<PaintToolView>(context, view =>
        {
            view.selectionMarker = Child(view.gameObject, "SelectionMarker");
            view.currentColorSprite = Widget<UISprite>(view.gameObject, "CurrentColor");
        }).SetActive(false);
        Add<DisplayCubePainter>(context);
        Add<ThumbnailCreator>(context);
        foreach (ScreenType screenType in new[] { ScreenType.LibraryStandard, ScreenType.LibraryPrestige })
            Add<CubeSelector>(context, view =>
            {
                view.screenType = screenType;
                view.buildConfirmPopup = Child(view.gameObject, "BuildConfirmPopup");
                view.dontShowAgainCheckbox = Widget<UIToggle>(view.buildConfirmPopup, "DontShowAgain");
            });
        Add<RobotSettingsView>(context, view =>
        {
            view.settingsPanel = Child(view.gameObject, "SettingsPanel");
            view.popupList = Widget<UIPopupList>(view.settingsPanel, "ControlType");
            view.verticalStrafingCheckbox = Widget<UIToggle>(view.settingsPanel, "VerticalStrafing");
            view.checkBoxButton = view.verticalStrafingCheckbox.gameObject.AddComponent<UIButton>();
            view.checkBoxText = Widget<UILabel>(view.verticalStrafingCheckbox.gameObject, "Label");
            view.checkMarkSprite = Widget<UISprite>(view.verticalStrafingCheckbox.gameObject, "CheckMark");
            SignalButton(view.settingsPanel, "Confirm", view.transform, ButtonType.Confirm);
        });
        Add<LeagueRewardsScreen>(context, view =>
        {
            view.gameObject.AddComponent<Animation>();
            view.eloChangeLabel = Widget<UILabel>(view.gameObject, "EloChange");
            view.eloTrendAnimation = Widget<Animation>(view.gameObject, "EloTrend");
            view.panelsLeagues = Children(view.gameObject, "League", 5);
            view.leagueNameLabels = Children(view.gameObject, "LeagueName", 5);
            view.panelsStarPositions = Children(view.gameObject, "StarPosition", 5);
        });
        Add<ReviewRequestView>(context, view =>
        {
            SignalButton(view.gameObject, "Yes", view.transform, ButtonType.Confirm);
            SignalButton(view.gameObject, "No", view.transform, ButtonType.Cancel);
        }).Hide();
        foreach (ScreenType screenType in new[] { ScreenType.Edit, ScreenType.MainMenu })
            Add<CubeRecycler>(context, view =>
            {
                view.screenType = screenType;
                view.PremiumBonusButtonLabel = Widget<UILabel>(view.gameObject, "PremiumBonusButton");
                view.PremiumBonusActiveLabel = Widget<UILabel>(view.gameObject, "PremiumBonusActive");
                view.GetPremiumGameObject = Child(view.gameObject, "GetPremium");
                view.HasPremiumGameObject = Child(view.gameObject, "HasPremium");
            });
        Add<SettingsScreen>(context).Hide();
        Add<ControlsScreen>(context, view => view.pressAnyKeyDialog = Child(view.gameObject, "PressAnyKey")).Hide();
        Add<AudioVolumeSetter>(context, view =>
        {
            view.musicGroupComp = Widget<GroupComponent>(view.gameObject, "Music");
            view.afxGroupComp = Widget<GroupComponent>(view.gameObject, "Sfx");
            view.voiceOverComp = Widget<GroupComponent>(view.gameObject, "VoiceOver");
        });
        Add<PauseMenuWidgetMothership>(context, widget =>
        {
            widget.menuPanel = Child(widget.gameObject, "MenuPanel");
            widget.onlineButtons = Child(widget.menuPanel, "OnlineButtons");
            widget.offlineButtons = Child(widget.menuPanel, "OfflineButtons");
            widget.confirmQuitDialog = Child(widget.gameObject, "ConfirmQuitDialog");
            foreach (GameObject buttons in new[] { widget.onlineButtons, widget.offlineButtons })
            {
                SignalButton(buttons, "Quit", widget.transform, ButtonType.QuitGame);
                SignalButton(buttons, "Resume", widget.transform, ButtonType.ResumeGame);
            }
            SignalButton(widget.confirmQuitDialog, "Confirm", widget.transform, ButtonType.Confirm);
            SignalButton(widget.confirmQuitDialog, "Cancel", widget.transform, ButtonType.Cancel);
        }).Hide();
        Add<MothershipTutorialScreen>(context).HideScreen();
        Add<DevMessageView>(context, view => view.messageLabel = Widget<UILabel>(view.gameObject, "Message"));
        GarageSceneBuilding.Load(context);
        GarageShopScene.Load(context);
        GarageSceneOptions.Load(context);
        GarageSceneRobot.Load(context);
        GarageSceneWeaponOrder.Load(context);
    }

    internal static void SignalButton(GameObject parent, string name, Transform listener, ButtonType buttonType)
    {
        UIGenericButtonBroadcaster button = Widget<UIGenericButtonBroadcaster>(parent, name);
        button.listener = listener;
        button.buttonType = buttonType;
    }

    // The prefabs the garage builds by name: the UI canvas, whose first child is the root its screens, the social view
    // (with the clan screen) and the chat go under, the HUD with the CPU gauge, the party popup menu, the loading
    // screens, the error and bundle award dialogs, and the league rewards' star.
    public static void RegisterPrefabs()
    {
        GameObject canvas = Prefab(ObfuscatedStrings.GetString(1517029431));
        GameObject uiRoot = Child(canvas, "UI Root");
        GarageSceneSocial.Load(uiRoot);
        GarageSceneClans.Load(Add<SocialGUIView>(uiRoot).gameObject);
        Add<FriendMenuSectionTemplateMonoBehaviour>(uiRoot, chat =>
        {
            chat.guiElementFactoryTypeName = typeof(ChatModuleInstaller).FullName;
            ChatView view = Add<ChatView>(chat.gameObject, chatView =>
            {
                chatView.maximizedRoot = Child(chatView.gameObject, "Maximized");
                chatView.minimizedRoot = Child(chatView.gameObject, "Minimized");
            });
            Add<ChatFilterView>(view.gameObject);
            Add<ChatInputView>(view.gameObject, input =>
            {
                input.input = input.gameObject.AddComponent<UIInput>();
                input.placeholder = Widget<UIInputPlaceholder>(input.gameObject, "Placeholder");
            });
            Add<ChatHistoryView>(view.gameObject);
            Add<ShowTextOnChatEvent>(view.gameObject, lines =>
            {
                lines.gameObject.AddComponent<UILabel>();
                lines.eventType = ContentKey.ContentKind.CHAT_RAW_DATA;
            });
            Add<ChatChannelTagView>(view.gameObject, tag => tag.label = Widget<UILabel>(tag.gameObject, "Label"));
        });
        GameObject hud = Prefab(ObfuscatedStrings.GetString(1517029415));
        Add<HUDCPUPowerGauge>(hud, gauge =>
        {
            gauge.CurrentCpuLabel = Widget<UILabel>(gauge.gameObject, "CurrentCpu");
            gauge.CurrentCpuSlider = Widget<UISprite>(gauge.gameObject, "CurrentCpuSlider");
            gauge.CpuAfterPlacementSlider = Widget<UISprite>(gauge.gameObject, "CpuAfterPlacementSlider");
        });
        GameObject partyMenu = Prefab(ObfuscatedStrings.GetString(1517029376));
        partyMenu.AddComponent<Robocraft.GUI.GenericPopupMenuView>();
        GarageSceneParty.Load(uiRoot, partyMenu);
        LoadingScreen(ObfuscatedStrings.GetString(1517081440));
        LoadingScreen(ObfuscatedStrings.GetString(1517078170));
        GenericErrorDialogue error = Prefab("Frontend/Alert/GenericError").AddComponent<GenericErrorDialogue>();
        error.graphicHolder = Child(error.gameObject, "Graphic");
        error.title = Widget<UILabel>(error.graphicHolder, "Title");
        error.bodyText = Widget<UILabel>(error.graphicHolder, "Body");
        error.okButton = Widget<GenericErrorDialogueButton>(error.graphicHolder, "Ok");
        error.okButtonText = Widget<UILabel>(error.okButton.gameObject, "Label");
        error.cancelButton = Widget<GenericErrorDialogueButton>(error.graphicHolder, "Cancel");
        error.cancelButtonText = Widget<UILabel>(error.cancelButton.gameObject, "Label");
        BundleAwardDialog bundleAward = Prefab(ObfuscatedStrings.GetString(1517032483)).AddComponent<BundleAwardDialog>();
        bundleAward.Submit = Widget<UIButton>(bundleAward.gameObject, "Submit");
        bundleAward.Bundles = Widget<UILabel>(bundleAward.gameObject, "Bundles");
        GameObject star = Prefab("LeagueRewardsStarBlank");
        star.AddComponent<LeagueRewardStar>();
        Widget<Animation>(star, "Star");
    }

    public static GenericLoadingScreen LoadingScreen(string name)
    {
        GenericLoadingScreen loadingScreen = Prefab(name).AddComponent<GenericLoadingScreen>();
        loadingScreen.label = Widget<UILabel>(loadingScreen.gameObject, "Label");
        loadingScreen.slider = Widget<UISlider>(loadingScreen.gameObject, "Slider");
        return loadingScreen;
    }
}
