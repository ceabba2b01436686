/*
 * Presents the clan screen and turns incoming social messages into calls on the bound view. It
 * tracks whether the player is in a clan, whether invitations are pending, which section type sits
 * in each of the two tab slots, and whether a single tab is shown on top. LoadClanDataCoroutine
 * fills the membership and invitation flags from two service requests, and MaximizeScreen reads
 * them to choose which section to open. BindScreen must run after injection and before any message
 * arrives, since almost every path goes through the bound view.
 */
using System;
using System.Collections;
using Svelto.IoC;
using Svelto.ServiceLayer;
using Svelto.SignalChain;
using Svelto.Tasks;
using UnityEngine;

internal sealed class ClanScreenPresenter : IInjectionListener
{
	/// <summary>
	/// Static, so the membership outcome is logged once across all instances in the process, on the
	/// first clan info answer.
	/// </summary>
	private static bool joinedOrCreatedNotificationActivated;

	/// <summary>
	/// Called with the view at the start of every MaximizeScreen call, whether that call opens or
	/// closes the screen; it starts as DefaultAction, which does nothing.
	/// </summary>
	public Action<IAnchorUISource> onMaximize = DefaultAction;

	private BubbleSignal<IChainRoot> m_ClansViewEventDispatcher;

	private bool m_SingleTabShowingNow;

	private Mothership.ClanSectionType m_SingleTabType;

	private bool m_IsInClan;

	private bool m_ClanInvitationsAvailable;

	private int m_SelectedTabIndex;

	/// <summary>
	/// Two tab slots, indexed by m_SelectedTabIndex and by the tab index carried in messages;
	/// InitializeTabs loops over exactly two.
	/// </summary>
	private Mothership.ClanSectionType[] m_TabsToDisplay = new Mothership.ClanSectionType[2];

	private Mothership.ClanScreen m_View;

	/// <summary>
	/// Shortcut mode read when the screen opens and restored by MinimizeScreen.
	/// </summary>
	private ShortCutMode m_CachedModeToReturnTo;

	/// <summary>
	/// True except between a NewClanAvatarSelected message and the end of that frame; while false,
	/// ClickedOutsideSocial does not close the screen.
	/// </summary>
	private bool m_ClanButtonClickedInNextFrame = true;

	private BrawlModel m_ClanModel;

	/// <summary>
	/// Set each time LoadClanDataCoroutine starts; the quit hook measures from it.
	/// </summary>
	private DateTime m_EnteredClansScreenTimestamp;

	/// <summary>
	/// Each becomes true when its service answer arrives; LoadClanDataCoroutine waits for both.
	/// </summary>
	private bool m_ClanInfoRequested;

	private bool m_ClanInvitesRequested;

	[Inject]
	public LoadingIndicator BusyIndicator
	{
		private get;
		set;
	}

	[Inject]
	public ShortCutService ShortCuts
	{
		private get;
		set;
	}

	[Inject]
	public IServiceRequestFactory RequestFactory
	{
		private get;
		set;
	}

	[Inject]
	public ServiceContainer RequestFactoryHost
	{
		private get;
		set;
	}

	[Inject]
	public ClanQueryService ClanQueries
	{
		private get;
		set;
	}

	[Inject]
	public IFrameworkLifecycle ExitHooks
	{
		private get;
		set;
	}

	/// <summary>
	/// Starts the slots as CreateClan and SearchClan with the first selected, then creates the clan
	/// model and subscribes two listeners that only update m_ClanInvitationsAvailable. The quit
	/// hook logs whole seconds since the last data load, truncated by the int cast: 95.8 s logs 95.
	/// Nothing is logged when the player is not in a clan.
	/// </summary>
	public void OnDependenciesInjected()
	{
		m_TabsToDisplay[0] = Mothership.ClanSectionType.CreateClan;
		m_TabsToDisplay[1] = Mothership.ClanSectionType.SearchClan;
		m_SelectedTabIndex = 0;
		m_SingleTabShowingNow = false;
		m_SingleTabType = Mothership.ClanSectionType.YourClan;
		m_ClanModel = ClanQueries.CreateState();
		m_ClanModel.Subscribe<IClanInviteListener, ResultEntry, ResultEntry[]>(ChallengesNotification_OnChanged, null);
		m_ClanModel.Subscribe<IClanDataListener, ResultEntry[]>(ChallengesSeenDurationNotification_OnChanged, null);
		ExitHooks.AddQuitHandler(delegate
		{
			if (m_IsInClan)
			{
				int elapsedSeconds = (int)(DateTime.UtcNow - m_EnteredClansScreenTimestamp).TotalSeconds;
				Telemetry.LogIntValue(elapsedSeconds);
			}
		});
	}

	/// <summary>
	/// Creates the signal dispatcher rooted at the view's transform, so DispatchSignal works only
	/// after this call, and labels the tabs from the current slots.
	/// </summary>
	public void BindScreen(Mothership.ClanScreen view)
	{
		m_View = view;
		m_ClansViewEventDispatcher = new BubbleSignal<IChainRoot>(m_View.transform);
		InitializeTabs();
	}

	public bool IsScreenActive()
	{
		return m_View.IsActive();
	}

	public void HandleSocialMessage(Mothership.SocialMessage message)
	{
		switch (message.messageDispatched)
		{
		// Leaving, joining and creating each update the membership flag first and then pass the
		// message upward through the view.
		case Mothership.SocialMessageType.ClanLeft:
			m_IsInClan = false;
			BubbleMessage(message);
			break;
		case Mothership.SocialMessageType.ClanJoined:
			m_IsInClan = true;
			BubbleMessage(message);
			break;
		case Mothership.SocialMessageType.ClanCreated:
			m_IsInClan = true;
			BubbleMessage(message);
			break;
		case Mothership.SocialMessageType.AllInvitationsDealtWith:
			m_ClanInvitationsAvailable = false;
			break;
		// Closing the single tab restores the tab bar, then goes through MaximizeScreen, which
		// closes the screen if it is already showing.
		case Mothership.SocialMessageType.SingleTabOnTopCloseClicked:
			HideSingleTabHeader();
			MaximizeScreen();
			break;
		// Expects extraData to be a ChangeTabTypeData; opens that section and shows it as a single
		// tab with its header visible.
		case Mothership.SocialMessageType.ChangeTabTypeAndBringToTop:
		{
			Mothership.ChangeTabTypeData changeTabTypeData = message.extraData as Mothership.ChangeTabTypeData;
			ActivateSection(changeTabTypeData.typeToChangeTo, new FlagPair(true, false));
			ShowSingleTabHeader(changeTabTypeData.typeToChangeTo, true);
			break;
		}
		// Replaces the type in the given slot, which relabels the tabs, then selects that slot.
		case Mothership.SocialMessageType.ChangeTabTypeAndSelect:
		{
			Mothership.ChangeTabTypeData changeTabTypeData2 = message.extraData as Mothership.ChangeTabTypeData;
			SetTabType(changeTabTypeData2.tabIndex, changeTabTypeData2.typeToChangeTo);
			SelectTab(changeTabTypeData2.tabIndex);
			break;
		}
		case Mothership.SocialMessageType.MaximizeClanScreen:
			MaximizeScreen();
			break;
		case Mothership.SocialMessageType.MaximizeFriendScreen:
			MinimizeScreen();
			break;
		case Mothership.SocialMessageType.SelectTab1:
			SelectTab(0);
			break;
		case Mothership.SocialMessageType.SelectTab2:
			SelectTab(1);
			break;
		// Closes only when the details equal "OpenFromSinglePlayer"; other close requests are
		// ignored here.
		case Mothership.SocialMessageType.CloseSocialScreens:
			if (message.extraDetails == "OpenFromSinglePlayer")
			{
				MinimizeScreen();
			}
			break;
		// Suppressed for the rest of the frame after a new avatar is picked, so that same click
		// does not close the screen.
		case Mothership.SocialMessageType.ClickedOutsideSocial:
			if (m_ClanButtonClickedInNextFrame)
			{
				MinimizeScreen();
			}
			break;
		case Mothership.SocialMessageType.NewClanAvatarSelected:
			m_ClanButtonClickedInNextFrame = false;
			// The coroutine below sets the flag back to true at the end of the frame.
			TaskRunner.Instance.Run(ResetButtonClickedInNextFrameFlagAtEndOfFrame);
			break;
		case Mothership.SocialMessageType.SingleTabOnTopBackClicked:
			HideSingleTabHeader();
			// Returns to the tab that was selected before the single tab was shown.
			ActivateSection(m_TabsToDisplay[m_SelectedTabIndex], new FlagPair(false, true));
			break;
		case Mothership.SocialMessageType.SocialViewDisabled:
			if (m_View.IsActive())
			{
				MinimizeScreen();
			}
			break;
		}
	}

	/// <summary>
	/// Null messages are dropped.
	/// </summary>
	public void SendClanMessage(Mothership.SocialMessage message)
	{
		if (message != null)
		{
			m_View.SendClanMessage(message);
		}
	}

	public void DispatchSignal<M>(M eventToDispatch)
	{
		m_ClansViewEventDispatcher.Dispatch(eventToDispatch);
	}

	public void BubbleMessage(Mothership.SocialMessage message)
	{
		m_View.BubbleUpSocialMessage(message);
	}

	/// <summary>
	/// Maps a section type to its matching Activate…Tab message and sends it to the view with the
	/// given options; a type with no case sends nothing.
	/// </summary>
	public void ActivateSection(Mothership.ClanSectionType typeToChangeTo, FlagPair options)
	{
		Mothership.SocialMessage socialMessage = null;
		switch (typeToChangeTo)
		{
		case Mothership.ClanSectionType.CreateClan:
			socialMessage = new Mothership.SocialMessage(Mothership.SocialMessageType.ActivateCreateClanTab, string.Empty, options);
			break;
		case Mothership.ClanSectionType.SearchClan:
			socialMessage = new Mothership.SocialMessage(Mothership.SocialMessageType.ActivateSearchClansTab, string.Empty, options);
			break;
		case Mothership.ClanSectionType.YourClan:
			socialMessage = new Mothership.SocialMessage(Mothership.SocialMessageType.ActivateYourClanTab, string.Empty, options);
			break;
		case Mothership.ClanSectionType.ClanInvites:
			socialMessage = new Mothership.SocialMessage(Mothership.SocialMessageType.ActivateClanInvitesTab, string.Empty, options);
			break;
		}
		if (socialMessage != null)
		{
			m_View.SendClanMessage(socialMessage);
		}
	}

	/// <summary>
	/// Yields both request tasks together, then polls once per frame until both answer callbacks
	/// have run. HandleErrorInLoadingData sets neither flag, so after an error this loop keeps
	/// waiting until both answers arrive.
	/// </summary>
	public IEnumerator LoadClanDataCoroutine()
	{
		m_EnteredClansScreenTimestamp = DateTime.UtcNow;
		// Cleared before the requests are made so that answers from a previous load cannot end
		// this wait.
		m_ClanInfoRequested = (m_ClanInvitesRequested = false);
		BusyIndicator.ShowLoadingScreen(ObfuscatedStrings.GetString(1517033299), false);
		ClanInfoRequest6 findMyClanQuery = ((IServiceRequestFactory)RequestFactoryHost).Create<ClanInfoRequest6>();
		findMyClanQuery.SetAnswer(new ServiceAnswer<SocialServiceLayer.ClanInfo>(OnClanInfoReceived, HandleErrorInLoadingData));
		IItemRequest requestMyClanInvitationsQuery = ((IServiceRequestFactory)RequestFactoryHost).Create<IItemRequest>();
		requestMyClanInvitationsQuery.SetAnswer(new ServiceAnswer<ResultEntry[]>(OnClanInvitationsReceived, HandleErrorInLoadingData));
		yield return new TaskWrapper[]
		{
			new TaskWrapper(findMyClanQuery),
			new TaskWrapper(requestMyClanInvitationsQuery)
		};
		while (!m_ClanInfoRequested || !m_ClanInvitesRequested)
		{
			yield return null;
		}
		BusyIndicator.HideLoadingScreen(ObfuscatedStrings.GetString(1517033299));
	}

	/// <summary>
	/// An empty list clears the invitations flag, and any entry sets it.
	/// </summary>
	private void ChallengesSeenDurationNotification_OnChanged(ResultEntry[] challenges)
	{
		if (challenges.GetLength(0) == 0)
		{
			m_ClanInvitationsAvailable = false;
		}
		else
		{
			m_ClanInvitationsAvailable = true;
		}
	}

	private void ChallengesNotification_OnChanged(ResultEntry obj, ResultEntry[] challenges)
	{
		if (challenges.GetLength(0) == 0)
		{
			m_ClanInvitationsAvailable = false;
		}
		else
		{
			m_ClanInvitationsAvailable = true;
		}
	}

	/// <summary>
	/// Counterpart of ShowSingleTabHeader: clears the single-tab state and brings the tab bar back.
	/// </summary>
	private void HideSingleTabHeader()
	{
		m_SingleTabShowingNow = false;
		m_View.SetSingleTabHeaderVisible(false);
		m_View.SetTabsVisibile(true);
	}

	/// <summary>
	/// Works as a toggle: if the view is already active, it closes instead. On open, the current
	/// shortcut mode is cached before switching to AllExceptEsc so MinimizeScreen can restore it.
	/// The section is chosen in this order: pending invitations (shown as a headerless single tab),
	/// then an existing single tab, else the selected tab.
	/// </summary>
	private void MaximizeScreen()
	{
		onMaximize(m_View);
		if (!m_View.IsActive())
		{
			m_CachedModeToReturnTo = ShortCuts.GetShortCutMode();
			ShortCuts.SetShortCutMode(ShortCutMode.AllExceptEsc);
			// Tabs are reconfigured for membership only when no single tab is on top.
			if (!m_SingleTabShowingNow)
			{
				ConfigureTabsForClanMembership();
			}
			if (m_ClanInvitationsAvailable)
			{
				ActivateSection(Mothership.ClanSectionType.ClanInvites, new FlagPair(true, false));
				ShowSingleTabHeader(Mothership.ClanSectionType.ClanInvites, false);
			}
			else if (m_SingleTabShowingNow)
			{
				ActivateSection(m_SingleTabType, new FlagPair(false, false));
				// The header shows unless the single tab is the invites section.
				ShowSingleTabHeader(m_SingleTabType, m_SingleTabType != Mothership.ClanSectionType.ClanInvites);
			}
			else
			{
				ActivateSection(m_TabsToDisplay[m_SelectedTabIndex], null);
			}
			m_View.ShowMainPanel();
		}
		else
		{
			MinimizeScreen();
		}
	}

	private IEnumerator ResetButtonClickedInNextFrameFlagAtEndOfFrame()
	{
		yield return new WaitForEndOfFrame();
		m_ClanButtonClickedInNextFrame = true;
	}

	private void OnClanInvitationsReceived(ResultEntry[] response)
	{
		m_ClanInvitesRequested = true;
		// A zero-length response gives false; three entries give true.
		m_ClanInvitationsAvailable = response.GetLength(0) != 0;
	}

	/// <summary>
	/// A null answer means not in a clan; any clan info means in one.
	/// </summary>
	private void OnClanInfoReceived(SocialServiceLayer.ClanInfo response)
	{
		m_ClanInfoRequested = true;
		if (response == null)
		{
			m_IsInClan = false;
		}
		else
		{
			m_IsInClan = true;
		}
		if (!joinedOrCreatedNotificationActivated)
		{
			Telemetry.LogBoolOutcome(m_IsInClan);
			joinedOrCreatedNotificationActivated = true;
		}
	}

	/// <summary>
	/// For non-members the first slot becomes CreateClan. For members the view is first told to
	/// configure clan data, then the slot becomes YourClan. SetTabType already relabels, so the
	/// final InitializeTabs repeats that work.
	/// </summary>
	private void ConfigureTabsForClanMembership()
	{
		if (!m_IsInClan)
		{
			SetTabType(0, Mothership.ClanSectionType.CreateClan);
		}
		else
		{
			SendClanMessage(new Mothership.SocialMessage(Mothership.SocialMessageType.ConfigureYourClanData, string.Empty, null));
			SetTabType(0, Mothership.ClanSectionType.YourClan);
		}
		InitializeTabs();
	}

	/// <summary>
	/// Hides the loading screen and shows an error dialog. Its main button shows the loading screen
	/// again and runs the error object's MainBehaviour; the other button runs its Alternative.
	/// </summary>
	private void HandleErrorInLoadingData(ServiceBehaviour errorObject)
	{
		BusyIndicator.HideLoadingScreen(ObfuscatedStrings.GetString(1517030655));
		string buttonText = "Ok";
		ErrorReporter2.ShowError(new ErrorDialogData(errorObject.errorTitle, errorObject.errorBody, buttonText, errorObject.alternativeText, delegate
		{
			BusyIndicator.ShowLoadingScreen(ObfuscatedStrings.GetString(1517030655), false);
			errorObject.MainBehaviour();
		}, errorObject.Alternative), null, true);
	}

	/// <summary>
	/// Does nothing if the view is inactive, so the cached shortcut mode is restored once per open.
	/// Closing is announced both down to the clan sections and up to parent views.
	/// </summary>
	private void MinimizeScreen()
	{
		if (m_View.IsActive())
		{
			Mothership.SocialMessage message = new Mothership.SocialMessage(Mothership.SocialMessageType.ClanScreenClosed, string.Empty, null);
			m_View.SendClanMessage(message);
			m_View.BubbleUpSocialMessage(message);
			ShortCuts.SetShortCutMode(m_CachedModeToReturnTo);
			m_View.HideMainPanel();
		}
	}

	/// <summary>
	/// Always hides the tab bar, while the header's visibility is set by the caller.
	/// </summary>
	private void ShowSingleTabHeader(Mothership.ClanSectionType type, bool headerVisible)
	{
		m_SingleTabShowingNow = true;
		m_SingleTabType = type;
		m_View.SetSingleTabHeaderVisible(headerVisible);
		m_View.SetTabsVisibile(false);
	}

	/// <summary>
	/// Relabels both tabs and, if the changed slot is the selected one, activates its new section
	/// at once.
	/// </summary>
	private void SetTabType(int tabIndex, Mothership.ClanSectionType newType)
	{
		m_TabsToDisplay[tabIndex] = newType;
		InitializeTabs();
		if (m_SelectedTabIndex == tabIndex)
		{
			ActivateSection(m_TabsToDisplay[tabIndex], null);
		}
	}

	/// <summary>
	/// tabIndex must be 0 or 1 to fit the two slots.
	/// </summary>
	private void SelectTab(int tabIndex)
	{
		m_View.SetSingleTabActive(tabIndex);
		m_SelectedTabIndex = tabIndex;
		ActivateSection(m_TabsToDisplay[tabIndex], null);
	}

	/// <summary>
	/// A slot whose type matches none of these four keeps its existing label.
	/// </summary>
	private void InitializeTabs()
	{
		for (int i = 0; i < 2; i++)
		{
			switch (m_TabsToDisplay[i])
			{
			case Mothership.ClanSectionType.CreateClan:
				m_View.SetTabLabel(i, StringTableBase<StringTable>.Instance.GetString("Clans_UI_Create_Clan_Tab"));
				break;
			case Mothership.ClanSectionType.SearchClan:
				m_View.SetTabLabel(i, StringTableBase<StringTable>.Instance.GetString("Clans_UI_Search_Clans_Tab"));
				break;
			case Mothership.ClanSectionType.YourClan:
				m_View.SetTabLabel(i, StringTableBase<StringTable>.Instance.GetString("Clans_UI_My_Clan_Tab"));
				break;
			case Mothership.ClanSectionType.ClanInvites:
				m_View.SetTabLabel(i, StringTableBase<StringTable>.Instance.GetString("Clans_UserInvitesMenu_Title"));
				break;
			}
		}
	}

	/// <summary>
	/// Acts only when the height crosses screenSizeSwitchHeight. With a threshold of 720, going
	/// from 800 to 720 minimizes, from 720 to 721 maximizes, and from 800 to 900 does nothing.
	/// </summary>
	public void OnScreenSizeChanged(int oldHeight, int newHeight)
	{
		if (oldHeight > m_View.screenSizeSwitchHeight && newHeight <= m_View.screenSizeSwitchHeight)
		{
			m_View.Minimize();
		}
		else if (oldHeight <= m_View.screenSizeSwitchHeight && newHeight > m_View.screenSizeSwitchHeight)
		{
			m_View.Maximize();
		}
	}

	private static void DefaultAction(IAnchorUISource screen)
	{
	}
}
