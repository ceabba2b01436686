/*
 * Drives the clan section of a social screen that shows either the player's own clan, another
 * clan, or no clan. It keeps the viewed clan's identifier, a pending flag and the view mode, and
 * pushes them into four models that share one BrawlModel. It reacts to social messages, GUI
 * component messages and BrawlModel notifications by showing, hiding, enabling or disabling named
 * components. Initialize must run before SetView, because SetView builds the view from the models
 * and subscribes to their change events. Refreshes run as TaskRunner coroutines: configure the
 * models, request clan data, load all headers in parallel, then recompute member marks and refresh
 * the panel.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Mothership;
using Mothership.GUI.Social;
using Svelto.Context;
using Svelto.IoC;
using Svelto.ServiceLayer;
using Svelto.SignalChain;
using Svelto.Tasks;
using UnityEngine;

/// <summary>
/// Implements IWaitForFrameworkDestruction so that the BrawlModel created in Initialize is disposed
/// when the framework is destroyed.
/// </summary>
internal sealed class ClanSocialScreen : ClanViewBase, IWaitForFrameworkDestruction
{
	/// <summary>
	/// The four models below are created in Initialize over the same BrawlModel. ConfigureModels
	/// reconfigures them together whenever the view mode or identifier changes.
	/// </summary>
	private ClanDataModel mClanDataModel;
	private ClanEmblemProvider mClanEmblemProvider;
	private ClanViewModel mClanViewModel;
	private ClanInviteModel mClanInviteModel;
	/// <summary>
	/// Snapshot taken by SaveState and used once by RestoreState, which then clears it. JoinClan
	/// also clears it, so a later restore cannot bring back the view from before the join.
	/// </summary>
	private ClanSocialScreen.ClanViewState mSavedState;
	/// <summary>
	/// Set true by JoinClan and by a successful own-clan request. Cleared whenever the player is
	/// found to have left. While it is true, another clan's detail button is disabled.
	/// </summary>
	private bool mIsClanPending;
	/// <summary>
	/// Copy of the member list from the last successful own-clan request. ShowMemberContextMenu
	/// searches it by name. It stays null until that request succeeds.
	/// </summary>
	private ClanMemberEntry[] mLocalClanMembersData;
	private BrawlModel mBrawlModel;
	/// <summary>
	/// Created in SetView on the view's transform. DispatchListOption sends list option text
	/// through it, so it can only be used after SetView.
	/// </summary>
	private BubbleSignal<IChainRoot> mYourClanActionBubbleSignal;
	/// <summary>
	/// Holds the last pendingInvite value received from a party-invite message. While it is true,
	/// no member can be marked. HandleLoadoutChanged resets it.
	/// </summary>
	private bool mHasPendingClanInvite;
	/// <summary>
	/// When a ConfigureYourClanData message arrives, an empty identifier selects the player's own
	/// clan and any other value names another clan.
	/// </summary>
	private string mClanIdentifier = string.Empty;
	/// <summary>
	/// Role of the local player in the viewed clan. It drives UpdateRoleButtons and is passed to
	/// the member context menu as the acting role.
	/// </summary>
	private ClanRole mLocalClanMemberType = ClanRole.Leader;
	private ClanViewMode mClanType = ClanViewMode.NoClan;
	/// <summary>
	/// Single prompt text container, reused by the ban notification path and the clan detail error
	/// path before the prompt is shown.
	/// </summary>
	private StringDataContainer mPromptTextData = new StringDataContainer(string.Empty);

	/// <summary>
	/// Creates every service request in this class and is passed to all four models.
	/// </summary>
	[Inject]
	internal ServiceContainer RequestFactory { private get; set; }

	[Inject]
	internal LoadingIndicator LoadingScreen { private get; set; }

	[Inject]
	internal YourClanViewBuilder ClanViewBinder { private get; set; }

	[Inject]
	internal ClanScreenPresenter SocialMessenger { private get; set; }

	[Inject]
	internal ClanMemberContextMenu MemberActions { private get; set; }

	[Inject]
	internal CommandBuilder ServiceBuilder { private get; set; }

	[Inject]
	internal ClanQueryService ServiceProvider { private get; set; }

	[Inject]
	internal AvatarImageLoader ClanConfig { private get; set; }

	/// <summary>
	/// Given the view model as its only entry in Initialize. It is enabled and disabled as the clan
	/// tabs are activated or closed.
	/// </summary>
	[Inject]
	internal IClanRefresher TabController { private get; set; }

	/// <summary>
	/// Queried in UpdateMemberMarks so that no member is marked during the battle countdown screen.
	/// </summary>
	[Inject]
	internal ShortCutService ScreenManager { private get; set; }

	public override ClanSectionType SectionType ()
	{
		return ClanSectionType.YourClan;
	}

	public ClanViewMode GetClanViewMode ()
	{
		return this.mClanType;
	}

	/// <summary>
	/// Disposes the BrawlModel that all four models were built on in Initialize.
	/// </summary>
	public void OnFrameworkDestroyed ()
	{
		this.mBrawlModel.Dispose();
	}

	/// <summary>
	/// Captures only the identifier, the pending flag and the view mode. Member data and role are
	/// reloaded when the state is restored.
	/// </summary>
	public override void SaveState ()
	{
		this.mSavedState = new ClanSocialScreen.ClanViewState(this.mClanIdentifier, this.mIsClanPending, this.mClanType);
	}

	/// <summary>
	/// Does nothing unless SaveState ran since the last restore or join. It refreshes without
	/// forcing a reload and then drops the snapshot, so a second call does nothing.
	/// </summary>
	public override void RestoreState ()
	{
		if (this.mSavedState == null)
		{
			return;
		}
		this.mClanIdentifier = this.mSavedState.ClanName;
		this.mIsClanPending = this.mSavedState.IsClanPending;
		this.mClanType = this.mSavedState.ViewMode;
		this.RefreshClanData(false);
		this.mSavedState = null;
	}

	/// <summary>
	/// ConfigureYourClanData sets the viewed clan and forces a reload, and Refresh reloads without
	/// forcing. Tab activation and tab closing switch the refresher and the main panel on or off.
	/// </summary>
	public override void HandleSocialMessage(SocialMessage message)
	{
		if (message.messageDispatched == SocialMessageType.ConfigureYourClanData)
		{
			this.mClanIdentifier = message.extraDetails;
			// An empty detail string selects the player's own clan. Any other string selects
			// AnotherClan and becomes the identifier used by the other-clan and detail requests.
			if (string.Empty == message.extraDetails)
			{
				this.mClanType = ClanViewMode.YourClan;
			}
			else
			{
				this.mClanType = ClanViewMode.AnotherClan;
			}
			this.RefreshClanData(true);
			return;
		}
		if (message.messageDispatched == SocialMessageType.Refresh)
		{
			this.RefreshClanData(false);
			return;
		}
		// The root panel is shown first and is then asked to refresh its data.
		if (message.messageDispatched == SocialMessageType.ActivateYourClanTab || message.messageDispatched == SocialMessageType.ActivateClanTab)
		{
			this.TabController.EnableRefresh();
			this.DispatchGenericMessage(new Robocraft.GUI.GenericComponentMessage(Robocraft.GUI.MessageType.Show, ObfuscatedStrings.GetString(1517086368), ObfuscatedStrings.GetString(1517048017)));
			this.DispatchGenericMessage(new Robocraft.GUI.GenericComponentMessage(Robocraft.GUI.MessageType.RefreshData, ObfuscatedStrings.GetString(1517086368), string.Empty));
			return;
		}
		// Closing the social screens or maximizing the friend screen stops refreshing and hides
		// the panel. Other message types are ignored.
		if (message.messageDispatched == SocialMessageType.CloseSocialScreens || message.messageDispatched == SocialMessageType.MaximizeFriendScreen)
		{
			this.TabController.DisableRefresh();
			this.DispatchGenericMessage(new Robocraft.GUI.GenericComponentMessage(Robocraft.GUI.MessageType.Hide, ObfuscatedStrings.GetString(1517086368), ObfuscatedStrings.GetString(1517048017)));
		}
	}

	/// <summary>
	/// Maps button clicks by originator to five actions: leave confirmation, detail request,
	/// ShowPanel, cancel leave, and confirmed leave. Each match returns, so a click runs at most
	/// one action.
	/// </summary>
	public override void HandleGenericMessage(Robocraft.GUI.GenericComponentMessage message)
	{
		if (message.Message == Robocraft.GUI.MessageType.ButtonClicked)
		{
			if (message.Originator == ObfuscatedStrings.GetString(1517048002))
			{
				this.PrepareClanLeaving();
				return;
			}
			if (message.Originator == ObfuscatedStrings.GetString(1517047980))
			{
				this.RequestClanDetails();
				return;
			}
			if (message.Originator == ObfuscatedStrings.GetString(1517047965))
			{
				this.ShowPanel();
				return;
			}
			if (message.Originator == ObfuscatedStrings.GetString(1517047944))
			{
				this.CancelClanLeaving();
				return;
			}
			if (message.Originator == ObfuscatedStrings.GetString(1517047908))
			{
				this.LeaveClan();
				return;
			}
		}
		else
		{
			// A plain click on either of these two components refreshes without forcing a reload.
			if (message.Message == Robocraft.GUI.MessageType.Clicked)
			{
				if (message.Originator == ObfuscatedStrings.GetString(1517037987) || message.Target == ObfuscatedStrings.GetString(1517038394))
				{
					this.RefreshClanData(false);
					return;
				}
			}
			else if (message.Message == Robocraft.GUI.MessageType.ButtonWithinListClicked)
			{
				// A list entry whose description matches the option marker sends its text through
				// the bubble signal. Every other list button opens the context menu for the member
				// named by the entry text.
				ListEntryDataContainer.ListEntryData listEntryData = message.Data.UnpackData<ListEntryDataContainer.ListEntryData>();
				if (listEntryData.Description == ObfuscatedStrings.GetString(1517036230))
				{
					this.DispatchListOption(listEntryData.Text);
					return;
				}
				this.ShowMemberContextMenu(listEntryData.Text);
			}
		}
	}

	/// <summary>
	/// Only party invite messages are handled, and only when their pending flag differs from the
	/// stored one. Marks are then recomputed from the current clan details, if any, and the panel
	/// view is updated.
	/// </summary>
	public override void HandleMessage(object message)
	{
		if (message is SocialReceivedPartyInviteMessage)
		{
			SocialReceivedPartyInviteMessage socialReceivedPartyInviteMessage = message as SocialReceivedPartyInviteMessage;
			if (this.mHasPendingClanInvite != socialReceivedPartyInviteMessage.pendingInvite)
			{
				this.mHasPendingClanInvite = socialReceivedPartyInviteMessage.pendingInvite;
				if (this.mClanViewModel.GetClanDetails() != null)
				{
					this.UpdateMemberMarks(this.mClanViewModel.GetClanDetails());
					this.DispatchGenericMessage(new Robocraft.GUI.GenericComponentMessage(Robocraft.GUI.MessageType.UpdateView, ObfuscatedStrings.GetString(1517086368), string.Empty));
				}
			}
		}
	}

	/// <summary>
	/// Requests the clan named by the stored identifier behind the loading screen. On success
	/// HandleJoinClanSuccess joins that clan. On failure OnClanDetailsRetrievedFailed shows a
	/// prompt chosen by error code.
	/// </summary>
	public void RequestClanDetails()
	{
		this.LoadingScreen.ShowLoadingScreen(ObfuscatedStrings.GetString(1517030655), false);
		ClanInfoRequest5 clanInfoRequest = ((IServiceRequestFactory)this.RequestFactory).Create<ClanInfoRequest5>();
		clanInfoRequest.Inject(this.mClanIdentifier);
		clanInfoRequest.SetAnswer(new ServiceAnswer<ClanMemberSnapshot>(new Action<ClanMemberSnapshot>(this.HandleJoinClanSuccess), new Action<ServiceBehaviour>(this.OnClanDetailsRetrievedFailed))).Execute();
	}

	/// <summary>
	/// State switches to the own clan with the pending flag set before the tab change and
	/// ConfigureYourClanData are sent, so handlers of those messages see the new state. The join
	/// command runs last, with the given identifier.
	/// </summary>
	public void JoinClan(string clanIdentifier)
	{
		this.SendClanMessage(new SocialMessage(SocialMessageType.SingleTabOnTopBackClicked, string.Empty, new FlagPair(false, false)));
		this.DispatchSignal<ClanCreatedMessage>(new ClanCreatedMessage(null));
		this.mSavedState = null;
		this.mIsClanPending = true;
		this.mClanIdentifier = clanIdentifier;
		this.mClanType = ClanViewMode.YourClan;
		this.SendClanMessage(new SocialMessage(SocialMessageType.ChangeTabTypeAndSelect, string.Empty, new ChangeTabTypeData(0, ClanSectionType.YourClan)));
		this.SendClanMessage(new SocialMessage(SocialMessageType.ConfigureYourClanData, string.Empty, null));
		this.BubbleSocialMessageUp(new SocialMessage(SocialMessageType.ClanJoined, string.Empty, null));
		this.ServiceBuilder.Build<ClanJoinFlow>().Inject(clanIdentifier).Execute();
	}

	/// <summary>
	/// Shows the component targeted by the button whose click calls this method.
	/// </summary>
	public void ShowPanel()
	{
		this.DispatchGenericMessage(new Robocraft.GUI.GenericComponentMessage(Robocraft.GUI.MessageType.Show, ObfuscatedStrings.GetString(1517037890), ObfuscatedStrings.GetString(1517037987)));
	}

	/// <summary>
	/// Builds one BrawlModel and gives it to all four models, so their requests and subscriptions
	/// share it. The view model is the refresher's only entry. ConfigureModels then pushes NoClan
	/// and the current identifier into the models.
	/// </summary>
	public override void Initialize ()
	{
		this.mBrawlModel = this.ServiceProvider.CreateState();
		this.mClanDataModel = new ClanDataModel(this.RequestFactory, this.mBrawlModel);
		this.mClanEmblemProvider = new ClanEmblemProvider(this.RequestFactory, this.mBrawlModel, this.ClanConfig);
		this.mClanViewModel = new ClanViewModel(this.RequestFactory, this.mBrawlModel);
		this.mClanInviteModel = new ClanInviteModel(this.RequestFactory, this.mBrawlModel);
		this.mClanType = ClanViewMode.NoClan;
		IClanRefresher tabController = this.TabController;
		List<RequestHandlerBase> requestHandlers = new List<RequestHandlerBase>();
		requestHandlers.Add(this.mClanViewModel);
		tabController.SetEntries(requestHandlers);
		this.ConfigureModels();
	}

	/// <summary>
	/// Must run after Initialize. A view that is not a YourClanView reaches the builder as null.
	/// RequestClanData sets button visibility for the current mode, and RefreshClanData(true) then
	/// runs the full load.
	/// </summary>
	public override void SetView (ClanSectionViewBase mClanSectionView)
	{
		YourClanView clanView = (object)mClanSectionView as YourClanView;
		this.mYourClanActionBubbleSignal = new BubbleSignal<IChainRoot>(((Component)mClanSectionView).transform);
		this.ClanViewBinder.BuildYourClanView(clanView, this.mClanDataModel, this.mClanEmblemProvider, this.mClanViewModel, this.mClanInviteModel);
		this.InitialisePromptBubblePart();
		this.SubscribeRefreshEvents();
		this.RequestClanData();
		this.RefreshClanData(true);
	}

	private void SubscribeRefreshEvents ()
	{
		// A change in the invite, data or emblem model triggers a data refresh of the main panel.
		this.mClanInviteModel.aieb(new Action(this.OnClanDataChanged));
		this.mClanDataModel.yrr += new Action(this.OnClanDataChanged);
		this.mClanEmblemProvider.AddChanged(new Action(this.OnClanDataChanged));
	}

	private void OnClanDataChanged ()
	{
		this.DispatchGenericMessage(new Robocraft.GUI.GenericComponentMessage(Robocraft.GUI.MessageType.RefreshData, ObfuscatedStrings.GetString(1517086368), string.Empty));
	}

	/// <summary>
	/// Registers the BrawlModel handlers. Sorted member lists recheck the local player's
	/// membership, the clan-left event resets the view, and a ban status shows a prompt. Loadout
	/// changes update the marks. Member load and member refresh each play their own audio event and
	/// then recheck membership.
	/// </summary>
	private void InitialisePromptBubblePart ()
	{
		this.mBrawlModel.Subscribe<MembersSortedMessage, ClanMemberEntry[], AuthResult>(new Action<ClanMemberEntry[], AuthResult>(this.HandleClanMemberListRetrieved), null);
		this.mBrawlModel.Subscribe<IClanEventSource>(new Action(this.HandleClanLeft), null);
		this.mBrawlModel.Subscribe<IClanEventListener, SocialPlayerBanStatusResult>(new Action<SocialPlayerBanStatusResult>(this.HandleClanNotification), null);
		this.mBrawlModel.Subscribe<LoadoutChangedEvent, SquadRoster>(new Action<SquadRoster>(this.HandleLoadoutChanged), null);
		this.mBrawlModel.Subscribe<MembersLoadRequest, ClanMemberEntry[], ClanMemberEntry>(new Action<ClanMemberEntry[], ClanMemberEntry>(this.HandleMembersLoaded), null);
		this.mBrawlModel.Subscribe<MembersRefreshRequest, ClanMemberEntry[], ClanMemberEntry>(new Action<ClanMemberEntry[], ClanMemberEntry>(delegate(ClanMemberEntry[] members, ClanMemberEntry changedMember)
		{
			Fabric.EventManager.Instance.PostEvent(AudioFabricEvent.StringEvents[131], Fabric.EventAction.PlaySound, null, this.gameObject);
			this.HandleClanMemberListRetrieved(members, null);
		}), null);
	}

	/// <summary>
	/// Plays an audio event and rechecks the local player's membership against the loaded list.
	/// </summary>
	private void HandleMembersLoaded (ClanMemberEntry[] members, ClanMemberEntry changedMember)
	{
		Fabric.EventManager.Instance.PostEvent(AudioFabricEvent.StringEvents[130], Fabric.EventAction.PlaySound, null, this.gameObject);
		this.HandleClanMemberListRetrieved(members, null);
	}

	/// <summary>
	/// Sends the option text to the view's targeted handler through the bubble signal created in
	/// SetView.
	/// </summary>
	private void DispatchListOption (string entryText)
	{
		this.mYourClanActionBubbleSignal.TargetedDispatch<TextHolder>(new TextHolder(entryText));
	}

	/// <summary>
	/// Forces a summary reload. It then fills the prompt with a localized template, replacing the
	/// placeholder with the notification's clan name, shows the prompt and sets its text.
	/// </summary>
	private void HandleClanNotification (SocialPlayerBanStatusResult notification)
	{
		this.RefreshClanSummary(true);
		this.mPromptTextData.PackData<string>(StringTableBase<StringTable>.Instance.GetString(ObfuscatedStrings.GetString(1517063028)).Replace(ObfuscatedStrings.GetString(1517062997), notification.ClanName));
		this.DispatchGenericMessage(new Robocraft.GUI.GenericComponentMessage(Robocraft.GUI.MessageType.Show, string.Empty, ObfuscatedStrings.GetString(1517081264)));
		this.DispatchGenericMessage(new Robocraft.GUI.GenericComponentMessage(Robocraft.GUI.MessageType.SetData, ObfuscatedStrings.GetString(1517038417), string.Empty, this.mPromptTextData));
	}

	/// <summary>
	/// Clears the pending flag, switches the tab to clan creation, hides the three clan action
	/// buttons and bubbles ClanLeft up. Unlike HandleLeaveClanSuccess, it does not reset the
	/// identifier or the view mode.
	/// </summary>
	private void HandleClanLeft ()
	{
		this.mIsClanPending = false;
		SocialMessage message = new SocialMessage(SocialMessageType.ChangeTabTypeAndSelect, string.Empty, new ChangeTabTypeData(0, ClanSectionType.CreateClan));
		this.SocialMessenger.SendClanMessage(message);
		this.DispatchGenericMessage(new Robocraft.GUI.GenericComponentMessage(Robocraft.GUI.MessageType.Hide, ObfuscatedStrings.GetString(1517086368), ObfuscatedStrings.GetString(1517048002)));
		this.DispatchGenericMessage(new Robocraft.GUI.GenericComponentMessage(Robocraft.GUI.MessageType.Hide, ObfuscatedStrings.GetString(1517086368), ObfuscatedStrings.GetString(1517047965)));
		this.DispatchGenericMessage(new Robocraft.GUI.GenericComponentMessage(Robocraft.GUI.MessageType.Hide, ObfuscatedStrings.GetString(1517086368), ObfuscatedStrings.GetString(1517047980)));
		this.BubbleSocialMessageUp(new SocialMessage(SocialMessageType.ClanLeft, string.Empty, null));
	}

	/// <summary>
	/// Compares every entry with the local username, and each match updates the role and the button
	/// layout. An empty list, or a list without the local player, is handled as having left the
	/// clan.
	/// </summary>
	private void HandleClanMemberListRetrieved (ClanMemberEntry[] clanMembers, AuthResult responseDetails)
	{
		bool flag = false;
		foreach (ClanMemberEntry current in clanMembers)
		{
			if (current.Name.Equals(Authentication.User.Instance().Username))
			{
				flag = true;
				this.mLocalClanMemberType = current.GetRole();
				this.UpdateRoleButtons();
			}
		}
		if (!flag)
		{
			this.mIsClanPending = false;
			this.HandleClanLeft();
		}
	}

	/// <summary>
	/// Both refresh entry points start a coroutine on the shared TaskRunner and return before
	/// loading finishes.
	/// </summary>
	private void RefreshClanData (bool forceReload)
	{
		TaskRunner.Instance.Run(this.RefreshClanDataRoutine(forceReload));
	}

	private void RefreshClanSummary (bool forceReload)
	{
		TaskRunner.Instance.Run(this.RefreshClanSummaryRoutine(forceReload));
	}

	/// <summary>
	/// Lighter refresh used after a ban notification. Only the data and emblem headers reload in
	/// parallel, and marks are not recomputed because null is passed on.
	/// </summary>
	private IEnumerator RefreshClanSummaryRoutine (bool forceReload)
	{
		this.LoadingScreen.ShowLoadingScreen(ObfuscatedStrings.GetString(1517030655), false);
		this.mClanDataModel.ysm(forceReload);
		ParallelTaskCollection loadTasks = new ParallelTaskCollection();
		loadTasks.Add(this.mClanDataModel.LoadHeadersRoutine());
		loadTasks.Add(this.mClanEmblemProvider.LoadHeadersRoutine());
		yield return loadTasks;
		this.LoadingScreen.HideLoadingScreen(ObfuscatedStrings.GetString(1517030655));
		this.ProcessYourClanHandling(null);
	}

	/// <summary>
	/// The models are reconfigured first, so the request and the header loads use the current mode
	/// and identifier. The routine yields the request returned by RequestClanData, which is null
	/// for NoClan. It then passes the reload flag to ysm, loads all four models in parallel, hides
	/// the loading screen and recomputes marks.
	/// </summary>
	private IEnumerator RefreshClanDataRoutine (bool forceReload)
	{
		this.ConfigureModels();
		this.LoadingScreen.ShowLoadingScreen(ObfuscatedStrings.GetString(1517030655), false);
		yield return this.RequestClanData();
		this.mClanDataModel.ysm(forceReload);
		ParallelTaskCollection loadTasks = new ParallelTaskCollection();
		loadTasks.Add(this.mClanDataModel.LoadHeadersRoutine());
		loadTasks.Add(this.mClanEmblemProvider.LoadHeadersRoutine());
		loadTasks.Add(this.mClanViewModel.LoadHeadersRoutine());
		loadTasks.Add(this.mClanInviteModel.LoadHeadersRoutine());
		yield return loadTasks;
		this.LoadingScreen.HideLoadingScreen(ObfuscatedStrings.GetString(1517030655));
		this.ProcessYourClanHandling(this.mClanViewModel.GetClanDetails());
	}

	/// <summary>
	/// Pushes the same mode and identifier into all four models. Call it after changing mClanType
	/// or mClanIdentifier and before loading.
	/// </summary>
	private void ConfigureModels ()
	{
		this.mClanDataModel.ysg(this.mClanType, this.mClanIdentifier);
		this.mClanEmblemProvider.SetClanView(this.mClanType, this.mClanIdentifier);
		this.mClanViewModel.SetViewMode(this.mClanType, this.mClanIdentifier);
		this.mClanInviteModel.aieh(this.mClanType, this.mClanIdentifier);
	}

	/// <summary>
	/// Sets action button visibility for the current mode and returns that mode's request without
	/// executing it. NoClan only hides three buttons and returns null. The own-clan request carries
	/// no identifier; the other-clan request takes the stored one.
	/// </summary>
	private ITask RequestClanData ()
	{
		switch (this.mClanType)
		{
		case ClanViewMode.NoClan:
			this.DispatchGenericMessage(new Robocraft.GUI.GenericComponentMessage(Robocraft.GUI.MessageType.Hide, ObfuscatedStrings.GetString(1517086368), ObfuscatedStrings.GetString(1517048002)));
			this.DispatchGenericMessage(new Robocraft.GUI.GenericComponentMessage(Robocraft.GUI.MessageType.Hide, ObfuscatedStrings.GetString(1517086368), ObfuscatedStrings.GetString(1517047965)));
			this.DispatchGenericMessage(new Robocraft.GUI.GenericComponentMessage(Robocraft.GUI.MessageType.Hide, ObfuscatedStrings.GetString(1517086368), ObfuscatedStrings.GetString(1517047980)));
			break;
		case ClanViewMode.AnotherClan:
		{
			this.LoadingScreen.ShowLoadingScreen(ObfuscatedStrings.GetString(1517030655), false);
			AnotherClanRequest anotherClanRequest = ((IServiceRequestFactory)this.RequestFactory).Create<AnotherClanRequest>();
			anotherClanRequest.Inject(this.mClanIdentifier);
			anotherClanRequest.SetAnswer(new ServiceAnswer<ClanMemberSnapshot>(new Action<ClanMemberSnapshot>(this.HandleAnotherClanSuccess), new Action<ServiceBehaviour>(this.OnAnotherClanDataRetrievedFailed)));
			return anotherClanRequest;
		}
		case ClanViewMode.YourClan:
		{
			this.LoadingScreen.ShowLoadingScreen(ObfuscatedStrings.GetString(1517030655), false);
			YourClanRequest yourClanRequest = ((IServiceRequestFactory)this.RequestFactory).Create<YourClanRequest>();
			// An own-clan failure shows a two-text error dialog and then hides the loading screen.
			yourClanRequest.SetAnswer(new ServiceAnswer<ClanMemberSnapshot>(new Action<ClanMemberSnapshot>(this.HandleYourClanSuccess), new Action<ServiceBehaviour>(delegate(ServiceBehaviour failedBehaviour)
			{
				ErrorDialogData definition = new ErrorDialogData(failedBehaviour.errorTitle, failedBehaviour.errorBody);
				ErrorReporter2.ShowError(definition, null, true);
				this.LoadingScreen.HideLoadingScreen(ObfuscatedStrings.GetString(1517030655));
			})));
			this.DispatchGenericMessage(new Robocraft.GUI.GenericComponentMessage(Robocraft.GUI.MessageType.Show, ObfuscatedStrings.GetString(1517086368), ObfuscatedStrings.GetString(1517048002)));
			this.DispatchGenericMessage(new Robocraft.GUI.GenericComponentMessage(Robocraft.GUI.MessageType.Show, ObfuscatedStrings.GetString(1517086368), ObfuscatedStrings.GetString(1517047965)));
			this.DispatchGenericMessage(new Robocraft.GUI.GenericComponentMessage(Robocraft.GUI.MessageType.Hide, ObfuscatedStrings.GetString(1517086368), ObfuscatedStrings.GetString(1517047980)));
			return yourClanRequest;
		}
		}
		return null;
	}

	/// <summary>
	/// Leaders get three role components shown, two others hidden, and the ShowPanel button
	/// enabled. Officers keep the first of the three, hide the other two and enable the button. Any
	/// other role sees the reverse of an officer for the first pair and has the button disabled.
	/// The leader branch returns, so the shared tail applies only to officers and other roles.
	/// </summary>
	private void UpdateRoleButtons ()
	{
		if (this.mLocalClanMemberType == ClanRole.Leader)
		{
			this.DispatchGenericMessage(new Robocraft.GUI.GenericComponentMessage(Robocraft.GUI.MessageType.Hide, ObfuscatedStrings.GetString(1517086368), ObfuscatedStrings.GetString(1517047873)));
			this.DispatchGenericMessage(new Robocraft.GUI.GenericComponentMessage(Robocraft.GUI.MessageType.Show, ObfuscatedStrings.GetString(1517086368), ObfuscatedStrings.GetString(1517038500)));
			this.DispatchGenericMessage(new Robocraft.GUI.GenericComponentMessage(Robocraft.GUI.MessageType.Show, ObfuscatedStrings.GetString(1517086368), ObfuscatedStrings.GetString(1517038475)));
			this.DispatchGenericMessage(new Robocraft.GUI.GenericComponentMessage(Robocraft.GUI.MessageType.Show, ObfuscatedStrings.GetString(1517086368), ObfuscatedStrings.GetString(1517038441)));
			this.DispatchGenericMessage(new Robocraft.GUI.GenericComponentMessage(Robocraft.GUI.MessageType.Hide, ObfuscatedStrings.GetString(1517086368), ObfuscatedStrings.GetString(1517047855)));
			this.DispatchGenericMessage(new Robocraft.GUI.GenericComponentMessage(Robocraft.GUI.MessageType.Enable, ObfuscatedStrings.GetString(1517086368), ObfuscatedStrings.GetString(1517047965)));
			return;
		}
		if (this.mLocalClanMemberType == ClanRole.Officer)
		{
			this.DispatchGenericMessage(new Robocraft.GUI.GenericComponentMessage(Robocraft.GUI.MessageType.Hide, ObfuscatedStrings.GetString(1517086368), ObfuscatedStrings.GetString(1517047873)));
			this.DispatchGenericMessage(new Robocraft.GUI.GenericComponentMessage(Robocraft.GUI.MessageType.Show, ObfuscatedStrings.GetString(1517086368), ObfuscatedStrings.GetString(1517038500)));
			this.DispatchGenericMessage(new Robocraft.GUI.GenericComponentMessage(Robocraft.GUI.MessageType.Enable, ObfuscatedStrings.GetString(1517086368), ObfuscatedStrings.GetString(1517047965)));
		}
		else
		{
			this.DispatchGenericMessage(new Robocraft.GUI.GenericComponentMessage(Robocraft.GUI.MessageType.Show, ObfuscatedStrings.GetString(1517086368), ObfuscatedStrings.GetString(1517047873)));
			this.DispatchGenericMessage(new Robocraft.GUI.GenericComponentMessage(Robocraft.GUI.MessageType.Hide, ObfuscatedStrings.GetString(1517086368), ObfuscatedStrings.GetString(1517038500)));
			this.DispatchGenericMessage(new Robocraft.GUI.GenericComponentMessage(Robocraft.GUI.MessageType.Disable, ObfuscatedStrings.GetString(1517086368), ObfuscatedStrings.GetString(1517047965)));
		}
		this.DispatchGenericMessage(new Robocraft.GUI.GenericComponentMessage(Robocraft.GUI.MessageType.Hide, ObfuscatedStrings.GetString(1517086368), ObfuscatedStrings.GetString(1517038475)));
		this.DispatchGenericMessage(new Robocraft.GUI.GenericComponentMessage(Robocraft.GUI.MessageType.Hide, ObfuscatedStrings.GetString(1517086368), ObfuscatedStrings.GetString(1517038441)));
		this.DispatchGenericMessage(new Robocraft.GUI.GenericComponentMessage(Robocraft.GUI.MessageType.Show, ObfuscatedStrings.GetString(1517086368), ObfuscatedStrings.GetString(1517047855)));
	}

	/// <summary>
	/// Viewing another clan uses the same layout as a plain member and hides the leave and
	/// ShowPanel buttons. The detail button appears only when the clan is not Closed, and it is
	/// enabled only if nothing is pending and the size is under 50. A size of 49 enables it; 50
	/// disables it.
	/// </summary>
	private void HandleAnotherClanSuccess (ClanMemberSnapshot response)
	{
		int num = response.clanInfo.ClanSize;
		SocialServiceLayer.ClanType clanType = response.clanInfo.ClanType;
		this.DispatchGenericMessage(new Robocraft.GUI.GenericComponentMessage(Robocraft.GUI.MessageType.Show, ObfuscatedStrings.GetString(1517086368), ObfuscatedStrings.GetString(1517047873)));
		this.DispatchGenericMessage(new Robocraft.GUI.GenericComponentMessage(Robocraft.GUI.MessageType.Hide, ObfuscatedStrings.GetString(1517086368), ObfuscatedStrings.GetString(1517038500)));
		this.DispatchGenericMessage(new Robocraft.GUI.GenericComponentMessage(Robocraft.GUI.MessageType.Hide, ObfuscatedStrings.GetString(1517086368), ObfuscatedStrings.GetString(1517038475)));
		this.DispatchGenericMessage(new Robocraft.GUI.GenericComponentMessage(Robocraft.GUI.MessageType.Hide, ObfuscatedStrings.GetString(1517086368), ObfuscatedStrings.GetString(1517038441)));
		this.DispatchGenericMessage(new Robocraft.GUI.GenericComponentMessage(Robocraft.GUI.MessageType.Show, ObfuscatedStrings.GetString(1517086368), ObfuscatedStrings.GetString(1517047855)));
		this.DispatchGenericMessage(new Robocraft.GUI.GenericComponentMessage(Robocraft.GUI.MessageType.Hide, ObfuscatedStrings.GetString(1517086368), ObfuscatedStrings.GetString(1517048002)));
		this.DispatchGenericMessage(new Robocraft.GUI.GenericComponentMessage(Robocraft.GUI.MessageType.Hide, ObfuscatedStrings.GetString(1517086368), ObfuscatedStrings.GetString(1517047965)));
		if (clanType != SocialServiceLayer.ClanType.Closed)
		{
			this.DispatchGenericMessage(new Robocraft.GUI.GenericComponentMessage(Robocraft.GUI.MessageType.Show, ObfuscatedStrings.GetString(1517086368), ObfuscatedStrings.GetString(1517047980)));
			if (this.mIsClanPending || num >= 50)
			{
				this.DispatchGenericMessage(new Robocraft.GUI.GenericComponentMessage(Robocraft.GUI.MessageType.Disable, ObfuscatedStrings.GetString(1517086368), ObfuscatedStrings.GetString(1517047980)));
			}
			else
			{
				this.DispatchGenericMessage(new Robocraft.GUI.GenericComponentMessage(Robocraft.GUI.MessageType.Enable, ObfuscatedStrings.GetString(1517086368), ObfuscatedStrings.GetString(1517047980)));
			}
		}
		else
		{
			this.DispatchGenericMessage(new Robocraft.GUI.GenericComponentMessage(Robocraft.GUI.MessageType.Hide, ObfuscatedStrings.GetString(1517086368), ObfuscatedStrings.GetString(1517047980)));
		}
		this.LoadingScreen.HideLoadingScreen(ObfuscatedStrings.GetString(1517030655));
	}

	/// <summary>
	/// A failure to load another clan adds a localized third text to the error dialog, then hides
	/// the loading screen.
	/// </summary>
	private void OnAnotherClanDataRetrievedFailed (ServiceBehaviour failedBehaviour)
	{
		ErrorDialogData definition = new ErrorDialogData(failedBehaviour.errorTitle, failedBehaviour.errorBody, Localization.Get(ObfuscatedStrings.GetString(1517075777)));
		ErrorReporter2.ShowError(definition, null, true);
		this.LoadingScreen.HideLoadingScreen(ObfuscatedStrings.GetString(1517030655));
	}

	/// <summary>
	/// Works only for the own clan. A name missing from the cached list falls back to the Member
	/// role, not invited and offline.
	/// </summary>
	private void ShowMemberContextMenu (string clanMemberNickname)
	{
		if (this.mClanType != ClanViewMode.YourClan)
		{
			return;
		}
		ClanRole clanMemberRole = ClanRole.Member;
		bool clanMemberIsInvited = false;
		bool clanMemberIsOnline = false;
		for (int i = 0; i < this.mLocalClanMembersData.Length; i++)
		{
			ClanMemberEntry clanMemberEntry = this.mLocalClanMembersData[i];
			if (clanMemberEntry.Name == clanMemberNickname)
			{
				clanMemberRole = clanMemberEntry.GetRole();
				clanMemberIsInvited = (clanMemberEntry.GetMembershipStatus() == MembershipStatus.Invited);
				clanMemberIsOnline = clanMemberEntry.GetIsOnline();
				break;
			}
		}
		this.MemberActions.ShowMenu(clanMemberNickname, this.mLocalClanMemberType, clanMemberRole, clanMemberIsInvited, clanMemberIsOnline);
	}

	/// <summary>
	/// Shows the leave confirmation component. LeaveClan and CancelClanLeaving each hide it again.
	/// </summary>
	private void PrepareClanLeaving()
	{
		this.DispatchGenericMessage(new Robocraft.GUI.GenericComponentMessage(Robocraft.GUI.MessageType.Show, ObfuscatedStrings.GetString(1517086368), ObfuscatedStrings.GetString(1517037687)));
	}

	/// <summary>
	/// Sends the leave request and hides the confirmation at once, without waiting for the answer.
	/// The loading screen stays up until the success or failure callback hides it.
	/// </summary>
	private void LeaveClan()
	{
		this.LoadingScreen.ShowLoadingScreen(ObfuscatedStrings.GetString(1517030655), false);
		LeaveClanRequest leaveClanRequest = ((IServiceRequestFactory)this.RequestFactory).Create<LeaveClanRequest>();
		leaveClanRequest.SetAnswer(new ServiceAnswer(new Action(this.HandleLeaveClanSuccess), new Action<ServiceBehaviour>(this.OnLeaveClanFailed))).Execute();
		this.DispatchGenericMessage(new Robocraft.GUI.GenericComponentMessage(Robocraft.GUI.MessageType.Hide, ObfuscatedStrings.GetString(1517086368), ObfuscatedStrings.GetString(1517037687)));
	}

	private void CancelClanLeaving()
	{
		this.DispatchGenericMessage(new Robocraft.GUI.GenericComponentMessage(Robocraft.GUI.MessageType.Hide, ObfuscatedStrings.GetString(1517086368), ObfuscatedStrings.GetString(1517037687)));
	}

	/// <summary>
	/// A null response means no clan and clears the pending flag. Otherwise the members are copied
	/// into the cache and pending is set. The role defaults to Member and takes the role of the
	/// entry matching the local username. At 50 or more members the ShowPanel button is disabled
	/// before UpdateRoleButtons runs.
	/// </summary>
	private void HandleYourClanSuccess (ClanMemberSnapshot response)
	{
		if (response != null)
		{
			int num = response.members.Length;
			this.mLocalClanMembersData = new ClanMemberEntry[response.members.Length];
			Array.Copy(response.members, this.mLocalClanMembersData, response.members.Length);
			this.mIsClanPending = true;
			this.mLocalClanMemberType = ClanRole.Member;
			for (int i = 0; i < response.members.Length; i++)
			{
				if (response.members[i].Name == Authentication.User.Instance().Username)
				{
					this.mLocalClanMemberType = response.members[i].GetRole();
				}
			}
			if (num >= 50)
			{
				this.DispatchGenericMessage(new Robocraft.GUI.GenericComponentMessage(Robocraft.GUI.MessageType.Disable, ObfuscatedStrings.GetString(1517086368), ObfuscatedStrings.GetString(1517047965)));
			}
			else
			{
				this.DispatchGenericMessage(new Robocraft.GUI.GenericComponentMessage(Robocraft.GUI.MessageType.Enable, ObfuscatedStrings.GetString(1517086368), ObfuscatedStrings.GetString(1517047965)));
			}
			this.UpdateRoleButtons();
		}
		else
		{
			this.mIsClanPending = false;
		}
		this.LoadingScreen.HideLoadingScreen(ObfuscatedStrings.GetString(1517030655));
	}

	/// <summary>
	/// Marks are recomputed only when details exist. The panel data refresh is sent in both cases.
	/// </summary>
	private void ProcessYourClanHandling (SquadRoster data)
	{
		if (data != null)
		{
			this.UpdateMemberMarks(data);
		}
		this.DispatchGenericMessage(new Robocraft.GUI.GenericComponentMessage(Robocraft.GUI.MessageType.RefreshData, ObfuscatedStrings.GetString(1517086368), string.Empty));
	}

	/// <summary>
	/// A loadout change clears the pending invite flag, stores the new roster in the view model,
	/// recomputes the marks and updates the panel view.
	/// </summary>
	private void HandleLoadoutChanged (SquadRoster squadRoster)
	{
		this.mHasPendingClanInvite = false;
		this.mClanViewModel.SetClanDetails(squadRoster);
		this.UpdateMemberMarks(squadRoster);
		this.DispatchGenericMessage(new Robocraft.GUI.GenericComponentMessage(Robocraft.GUI.MessageType.UpdateView, ObfuscatedStrings.GetString(1517086368), string.Empty));
	}

	/// <summary>
	/// Walks the first GetPriority() view model entries. A member is marked only if the roster is
	/// editable and no invite is pending. The view must be the own clan, outside battle countdown,
	/// with the member not in the roster and the roster count not exactly 5. The member must also
	/// be Accepted, not the local player, and online. Example: such a member with 3 in the roster
	/// is marked; with 5 in the roster, it is not.
	/// </summary>
	private void UpdateMemberMarks (SquadRoster squadRoster)
	{
		for (int i = 0; i < this.mClanViewModel.GetPriority(); i++)
		{
			ClanMemberSortingData sortingData = this.mClanViewModel.ConvertKeyToType<ClanMemberSortingData>(i);
			bool isInSquad = false;
			if (squadRoster.MemberCount() > 0 && !string.IsNullOrEmpty(sortingData.member.Name))
			{
				isInSquad = squadRoster.HasMember(sortingData.member.Name);
			}
			sortingData.SetMarked(squadRoster.CanEdit() && !this.mHasPendingClanInvite && this.mClanType == ClanViewMode.YourClan && this.ScreenManager.GetCurrentScreen() != GuiScreens.BattleCountdown && !isInSquad && squadRoster.MemberCount() != 5 && sortingData.member.GetMembershipStatus() == MembershipStatus.Accepted && Authentication.User.Instance().Username != sortingData.member.Name && sortingData.OnlineStatus);
		}
	}

	/// <summary>
	/// Hides the loading screen before showing the error dialog. The own-clan failure callback does
	/// these in the opposite order.
	/// </summary>
	private void OnLeaveClanFailed (ServiceBehaviour failedBehaviour)
	{
		this.LoadingScreen.HideLoadingScreen(ObfuscatedStrings.GetString(1517030655));
		ErrorDialogData definition = new ErrorDialogData(failedBehaviour.errorTitle, failedBehaviour.errorBody);
		ErrorReporter2.ShowError(definition, null, true);
	}

	/// <summary>
	/// Known social error codes fill the prompt with a localized string and show it. The not-active
	/// and no-invite codes share one string. Any other code only hides the loading screen, with no
	/// prompt.
	/// </summary>
	private void OnClanDetailsRetrievedFailed (ServiceBehaviour failedBehaviour)
	{
		this.LoadingScreen.HideLoadingScreen(ObfuscatedStrings.GetString(1517030655));
		SocialErrorCode errorCode = (SocialErrorCode)failedBehaviour.errorCode;
		bool flag = true;
		switch (errorCode)
		{
		case SocialErrorCode.STR_SOCIAL_REASON_ALREADY_IN_CLAN:
			this.mPromptTextData.PackData<string>(StringTableBase<StringTable>.Instance.GetString(ObfuscatedStrings.GetString(1517047830)));
			break;
		case SocialErrorCode.STR_SOCIAL_REASON_NOT_ACTIVE:
			this.mPromptTextData.PackData<string>(StringTableBase<StringTable>.Instance.GetString(ObfuscatedStrings.GetString(1517048825)));
			break;
		case SocialErrorCode.STR_SOCIAL_REASON_UNEXPECTED_ERROR:
			this.mPromptTextData.PackData<string>(StringTableBase<StringTable>.Instance.GetString(ObfuscatedStrings.GetString(1517035286)));
			break;
		case SocialErrorCode.STR_SOCIAL_REASON_NO_INVITE:
			this.mPromptTextData.PackData<string>(StringTableBase<StringTable>.Instance.GetString(ObfuscatedStrings.GetString(1517048825)));
			break;
		default:
			flag = false;
			break;
		}
		if (flag)
		{
			this.DispatchGenericMessage(new Robocraft.GUI.GenericComponentMessage(Robocraft.GUI.MessageType.Show, string.Empty, ObfuscatedStrings.GetString(1517081264)));
			this.DispatchGenericMessage(new Robocraft.GUI.GenericComponentMessage(Robocraft.GUI.MessageType.SetData, ObfuscatedStrings.GetString(1517038417), string.Empty, this.mPromptTextData));
		}
	}

	/// <summary>
	/// Hides the loading screen and joins using the clan name from the response, so that name
	/// becomes the stored identifier.
	/// </summary>
	private void HandleJoinClanSuccess (ClanMemberSnapshot response)
	{
		this.LoadingScreen.HideLoadingScreen(ObfuscatedStrings.GetString(1517030655));
		this.JoinClan(response.clanInfo.ClanName);
	}

	/// <summary>
	/// Resets to NoClan with an empty identifier, so RequestClanData only hides the three action
	/// buttons and returns null. The tab then switches to clan creation and ClanLeft bubbles up. A
	/// session reset command runs before the loading screen is hidden.
	/// </summary>
	private void HandleLeaveClanSuccess ()
	{
		this.mIsClanPending = false;
		this.mClanIdentifier = string.Empty;
		this.mClanType = ClanViewMode.NoClan;
		this.RequestClanData();
		SocialMessage message = new SocialMessage(SocialMessageType.ChangeTabTypeAndSelect, string.Empty, new ChangeTabTypeData(0, ClanSectionType.CreateClan));
		this.SocialMessenger.SendClanMessage(message);
		this.BubbleSocialMessageUp(new SocialMessage(SocialMessageType.ClanLeft, string.Empty, null));
		this.ServiceBuilder.Build<ResetSessionCommand2>().Execute();
		this.LoadingScreen.HideLoadingScreen(ObfuscatedStrings.GetString(1517030655));
	}

	/// <summary>
	/// Plain holder used by SaveState and RestoreState. ClanName holds mClanIdentifier, which is
	/// empty for the own clan when set from ConfigureYourClanData.
	/// </summary>
	private sealed class ClanViewState
	{
		public string ClanName;
		public bool IsClanPending;
		public ClanViewMode ViewMode;

		public ClanViewState(string clanName, bool isClanPending, ClanViewMode viewMode)
		{
			this.ClanName = clanName;
			this.IsClanPending = isClanPending;
			this.ViewMode = viewMode;
		}
	}
}
