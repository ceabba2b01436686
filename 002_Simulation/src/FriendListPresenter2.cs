/*
 * Presents the friend-list section of the social screen and keeps it current. OnInitialize creates
 * the list presenter and online counter, obtains a state object from Navigator, and subscribes to
 * server events, screen changes and localization changes; almost every one of these ends in
 * ResubmitFriendsList. SetView must follow OnInitialize, because it binds the view to those two
 * presenters and creates the bubble signal that PopulateFriendsList and the decline path send on.
 * Button clicks arrive through HandleGenericMessage, are routed by button name, and become accept,
 * reject or cancel requests whose service answers go back through PopulateFriendsList or the
 * failure handler. OnFrameworkDestroyed undoes the registrations made in OnInitialize.
 */
using Mothership;
using Mothership.GUI.Social;
using Robocraft.GUI;
using Svelto.Context;
using Svelto.IoC;
using Svelto.ServiceLayer;
using Svelto.SignalChain;
using Svelto.Tasks;
using System;
using System.Collections.Generic;

internal sealed class FriendListPresenter2 : MainSocialScreenPresenterBase, IWaitForFrameworkDestruction
{
    [Inject]
    internal ServiceContainer RequestFactory { private get; set; }
    [Inject]
    internal LoadingIndicator UserProfileStore { private get; set; }
    [Inject]
    internal FriendSectionBinder ViewBinder { private get; set; }
    [Inject]
    internal ClanQueryService Navigator { private get; set; }
    [Inject]
    internal CommandBuilder InviteTracker { private get; set; }
    [Inject]
    internal IContextNotifer ContextNotifier { private get; set; }
    [Inject]
    internal ShortCutService ScreenManager { private get; set; }
    [Inject]
    internal FriendActionsPresenter InviteHandler { private get; set; }

    /// <summary>
    /// Set in SetView; stays null if the view is not a FriendListView.
    /// </summary>
    FriendListView friendListView;
    /// <summary>
    /// Holds list state (busy, restricted, filter), and its header routine is one half of every
    /// refresh.
    /// </summary>
    FriendListPresenter friendListPresenter;
    /// <summary>
    /// Second header source loaded alongside the list on each refresh.
    /// </summary>
    FriendOnlineCounter coreDetailsView;

    public override FriendSectionType GetSectionType()
    {
        return FriendSectionType.FriendList;
    }

    /// <summary>
    /// Disposes the state object and removes the screen and localization listeners added in
    /// OnInitialize. Nulling the field means a repeated call skips the dispose. Removing the
    /// localization handler with a newly built delegate works because delegate equality compares
    /// target and method.
    /// </summary>
    public void OnFrameworkDestroyed ()
	{
        if(friendListController != null)
        {
            friendListController.Dispose();
            friendListController = null;
        }
        ScreenManager.RemoveScreenChangedListener(OnScreenChanged);
        Localization.onLocalize -= new Localization.OnLocalizeNotification(ResubmitFriendsList);
	}

    /// <summary>
    /// Only Refresh messages carrying an IList&lt;Friend&gt; repopulate the list; any other payload
    /// is ignored.
    /// </summary>
    public override void HandleSocialMessage (SocialMessage msg)
	{
        switch (msg.messageDispatched)
        {
            case SocialMessageType.Refresh:
                        IList<Friend> friends = msg.extraData as IList<Friend>;
                        if(friends != null)
                        {
                             PopulateFriendsList(friends);
                        }
                        break;
        }
	}

    /// <summary>
    /// Routes by originator and message type; the first matching branch wins.
    /// </summary>
    public override void HandleGenericMessage(GenericComponentMessage genericMessage)
    {
        if(genericMessage.Originator == "mk_btn_AddFriend" &&
            genericMessage.Message == MessageType.ButtonClicked)
        {
            // The add-friend button opens the keyboard popup and consumes the message, so later
            // handlers do not see it.
            DispatchGenericMessage(new GenericComponentMessage(MessageType.Show, "DigitalKeyboard", "FriendAddPopup"));
            genericMessage.Consume();
        }
        else if(genericMessage.Originator == "btn_MaximizeFriend" &&
            genericMessage.Message == MessageType.ButtonClicked)
        {
            DispatchMessage(new SocialMessage(SocialMessageType.MaximizeFriendScreen, string.Empty, null));
            genericMessage.Consume();
        }
        else if(genericMessage.Originator == "FriendAddPopup" &&
            genericMessage.Message == MessageType.Hide)
        {
            // Closing the add-friend popup reloads the list, but the message is not consumed.
            ResubmitFriendsList();
        }
        else if(genericMessage.Message == MessageType.ButtonWithinListClicked)
        {
            FriendListEntryDataContainer.FriendListEntryData clickData = genericMessage.Data.UnpackData<FriendListEntryDataContainer.FriendListEntryData>();
            HandleFriendListItemClicked(clickData.FriendInfo, clickData.Name);
        }
    }

    /// <summary>
    /// A received party invite sets the list's busy state from the invite's pending flag, then asks
    /// the notifications component to redraw.
    /// </summary>
    public override void HandleMessage(object message)
    {
        if (message is SocialReceivedPartyInviteMessage)
        {
            SocialReceivedPartyInviteMessage partyInviteMessage = message as SocialReceivedPartyInviteMessage;
            friendListPresenter.SetBusy(partyInviteMessage.pendingInvite);
            DispatchGenericMessage(new GenericComponentMessage(MessageType.UpdateView, "SocialNotifications", string.Empty));
        }
    }

    void OnScreenChanged()
    {
        // The list is restricted only while the current screen is the battle countdown; any other
        // screen lifts the restriction.
        bool buildStatusChanged = ScreenManager.GetCurrentScreen() == GuiScreens.BattleCountdown;
        friendListPresenter.SetRestricted(buildStatusChanged);
        ResubmitFriendsList();
    }

    /// <summary>
    /// Valid only for the player's own pending invites. It sends an accept request keyed by the
    /// friend's name, and the returned list flows into PopulateFriendsList. Targeting the current
    /// user or a non-pending entry only shows a popup.
    /// </summary>
    public void AcceptInvite(Friend a_friend)
    {
        if(IsCurrentUser(a_friend.Name) == true)
        {
            PopupMessage(StringTableBase<StringTable>.Instance.GetString(SocialErrorCode.STR_SOCIAL_REASON_USER_IS_SELF.ToString()));
            return;
        }

        if(a_friend == null || a_friend.InviteStatus != FriendInviteStatus.InvitePending )
        {
            PopupMessage(StringTableBase<StringTable>.Instance.GetString(SocialErrorCode.STR_SOCIAL_REASON_UNEXPECTED_ERROR.ToString()));
            return;
        }

        var request = RequestFactory.
            Create<IAcceptFriendInviteRequest, string>(a_friend.Name).
            SetAnswer(new ServiceAnswer<IList<Friend>>(PopulateFriendsList, LogFriendListRefreshServiceFailure));

        request.Execute();

        Telemetry.LogAltEvent();
    }

    /// <summary>
    /// Same checks as AcceptInvite, including the required InvitePending status, but it issues an
    /// IFriendRequest and logs a different telemetry event.
    /// </summary>
    public void RejectInvite(Friend a_friend)
    {
        if(IsCurrentUser(a_friend.Name) == true)
        {
            PopupMessage(StringTableBase<StringTable>.Instance.GetString(SocialErrorCode.STR_SOCIAL_REASON_USER_IS_SELF.ToString()));
            return;
        }

        if(a_friend == null || a_friend.InviteStatus != FriendInviteStatus.InvitePending )
        {
            PopupMessage(StringTableBase<StringTable>.Instance.GetString(SocialErrorCode.STR_SOCIAL_REASON_UNEXPECTED_ERROR.ToString()));
            return;
        }

        var request = RequestFactory.
            Create<IFriendRequest, string>(a_friend.Name).
            SetAnswer(new ServiceAnswer<IList<Friend>>(PopulateFriendsList, LogFriendListRefreshServiceFailure));

        request.Execute();

        Telemetry.LogTimedEvent();
    }

    /// <summary>
    /// Requires InviteSent status, i.e. an invite this player sent, before issuing the cancel
    /// request.
    /// </summary>
    public void CancelInvite(Friend a_friend)
    {
        if(IsCurrentUser(a_friend.Name) == true)
        {
            PopupMessage(StringTableBase<StringTable>.Instance.GetString(SocialErrorCode.STR_SOCIAL_REASON_USER_IS_SELF.ToString()));
            return;
        }

        if(a_friend == null || a_friend.InviteStatus != FriendInviteStatus.InviteSent )
        {
            PopupMessage(StringTableBase<StringTable>.Instance.GetString(SocialErrorCode.STR_SOCIAL_REASON_UNEXPECTED_ERROR.ToString()));
            return;
        }

        var request = RequestFactory.
            Create<ICancelFriendInviteRequest, string>(a_friend.Name).
            SetAnswer(new ServiceAnswer<IList<Friend>>(PopulateFriendsList, LogFriendListRefreshServiceFailure));

        request.Execute();

        Telemetry.LogTimedAltEvent();
    }

    /// <summary>
    /// Requires Accepted status. It issues a FriendLookupRequest for the name and reuses the same
    /// answer handlers as the invite actions.
    /// </summary>
    public void RemoveFriend(Friend a_friend)
    {
        if(IsCurrentUser(a_friend.Name) == true)
        {
            PopupMessage(StringTableBase<StringTable>.Instance.GetString(SocialErrorCode.STR_SOCIAL_REASON_USER_IS_SELF.ToString()));
            return;
        }

        if(a_friend == null || a_friend.InviteStatus != FriendInviteStatus.Accepted )
        {
            PopupMessage(StringTableBase<StringTable>.Instance.GetString(SocialErrorCode.STR_SOCIAL_REASON_UNEXPECTED_ERROR.ToString()));
            return;
        }

        var request = RequestFactory.
            Create<FriendLookupRequest, string>(a_friend.Name).
            SetAnswer(new ServiceAnswer<IList<Friend>>(PopulateFriendsList, LogFriendListRefreshServiceFailure));

        request.Execute();

        Telemetry.LogTimedAltEvent();
    }

    /// <summary>
    /// Sends the friend's name as a TextHolder along the view's bubble signal, so SetView must have
    /// run first.
    /// </summary>
    void SendCallToSubmitShipMessageBack(Friend a_viewingFriend)
    {
        m_individualPlayerDetailsBubble.TargetedDispatch<TextHolder>(new TextHolder(a_viewingFriend.Name));
    }

    /// <summary>
    /// Order matters here: the presenters must exist before the state object's change callback and
    /// subscriptions can trigger a refresh that uses them.
    /// </summary>
    public override void OnInitialize ()
    {
        friendListPresenter = new FriendListPresenter(RequestFactory);
        coreDetailsView = new FriendOnlineCounter(RequestFactory);
        // The state object returned here is kept until OnFrameworkDestroyed disposes it.
        friendListController = Navigator.CreateState();
        // Any change reported by the state object reloads the list.
        friendListController.AddChanged(ResubmitFriendsList);

        //listen for server changes which are relevant to the friend list view
        friendListController.Subscribe<IFriendEventListener, FriendInviteDeclinedEvent>(OnPlayerLoginSuccessful, null);
        friendListController.Subscribe<IFriendsListener, FriendInviteDeclinedEvent>(OnRevokeFailed, null);
        friendListController.Subscribe<
            UserUpdateCommand,
            FriendInviteDeclinedEvent>(message => ResubmitFriendsList(), null);
        friendListController.Subscribe<
            IEventResponder,
            FriendInviteDeclinedEvent>(message => ResubmitFriendsList(), null);
        
        friendListController.Subscribe<
            IEventSubscriber2,
            FriendInviteDeclinedEvent>(OnPartyMemberStatusChanged, null);

        friendListController.Subscribe<
            IFriendStatusListener,
            Friend,
            IList<Friend>> ((friend, friends) => ResubmitFriendsList(), null);

        friendListController.Subscribe<
            IFriendsResponder,
            IList<Friend>>(friends => ResubmitFriendsList(), null);

        friendListController.Subscribe<
            IAvatarListener,
            TaggedEntry>(OnBuffDataDownloaded, null);

        friendListController.Subscribe<
            LoadoutChangedEvent,
            SquadRoster>(OnSquadRosterChanged, null);

        // Screen changes toggle the restricted state; see OnScreenChanged.
        ScreenManager.AddScreenChangedListener(OnScreenChanged);
        // Starts an initial load right away instead of waiting for the first server event.
        ResubmitFriendsList();
        // Registers this object so OnFrameworkDestroyed runs on teardown and releases everything
        // added above.
        ContextNotifier.AddFrameworkDestructionListener(this);
        Localization.onLocalize += new Localization.OnLocalizeNotification(ResubmitFriendsList);
    }

    /// <summary>
    /// Plays sound event 134 on the list view's game object before refreshing, so it needs SetView
    /// to have assigned the view.
    /// </summary>
    void OnPartyMemberStatusChanged(FriendInviteDeclinedEvent message)
    {
        Fabric.EventManager.Instance.PostEvent(AudioFabricEvent.StringEvents[134], Fabric.EventAction.PlaySound, null, friendListView.gameObject);
        ResubmitFriendsList();
    }

    /// <summary>
    /// Binds the view to both presenters through the binder, creates the bubble signal rooted at
    /// the view's transform, then refreshes so the new view gets data.
    /// </summary>
    public override void SetView (FriendSectionViewBase view)
    {
        friendListView = view as FriendListView;
        ViewBinder.
            Bind(
                friendListView,
                friendListPresenter,
                coreDetailsView);

        m_individualPlayerDetailsBubble = 
            new BubbleSignal<IChainRoot>(friendListView.transform);

        ResubmitFriendsList();
    }

    /// <summary>
    /// Maps row button names to actions. btn_Invite accepts; btn_Accept rejects a pending invite,
    /// cancels a sent one, and otherwise shows an error; btn_Decline sends the name along the
    /// bubble; btn_Cancel opens the friend menu only for entries that are neither pending nor sent.
    /// </summary>
    void HandleFriendListItemClicked(Friend a_pressedItem, string a_buttonClicked)
    {
        switch(a_buttonClicked)
        {
            case "btn_Invite":
            {
                AcceptInvite(a_pressedItem);
                break;
            }
            case "btn_Accept":
            {
                if (a_pressedItem.InviteStatus == FriendInviteStatus.InvitePending )
                {
                    RejectInvite(a_pressedItem);
                }
                else if(a_pressedItem.InviteStatus == FriendInviteStatus.InviteSent )
                {
                    CancelInvite(a_pressedItem);
                }
                else
                {
                    PopupMessage(StringTableBase<StringTable>.Instance.GetString(SocialErrorCode.STR_SOCIAL_REASON_UNEXPECTED_ERROR.ToString()));
                }
                break;
            }
            case "btn_Decline":
            {
                SendCallToSubmitShipMessageBack(a_pressedItem);
                break;
            }
            case "btn_Cancel":
            {
                if ((a_pressedItem.InviteStatus != FriendInviteStatus.InvitePending) &&
                    ( a_pressedItem.InviteStatus != FriendInviteStatus.InviteSent))
                {
                    InviteHandler.OpenFriendMenu(a_pressedItem);
                }
                break;
            }
        }
    }

    /// <summary>
    /// Sends the service's list down the view hierarchy as a FriendListHolder2, then reloads
    /// headers so the presenters catch up.
    /// </summary>
    void PopulateFriendsList( IList<Friend> friendsList)
    {
        m_individualPlayerDetailsBubble.Dispatch<FriendListHolder2>(new FriendListHolder2(friendsList));
        ResubmitFriendsList();
    }

    /// <summary>
    /// Treats the service error code as a SocialErrorCode. Specific codes are shown as a popup
    /// whose text is looked up by the enum member's name. The generic unexpected-error code instead
    /// goes to the shared error reporter with a no-op alternative action and the server-error text.
    /// </summary>
    void LogFriendListRefreshServiceFailure(ServiceBehaviour errorDetails)
    {
        SocialErrorCode serverError = (SocialErrorCode)errorDetails.errorCode;

        if(serverError != SocialErrorCode.STR_SOCIAL_REASON_UNEXPECTED_ERROR)
        {
            PopupMessage(StringTableBase<StringTable>.Instance.GetString(serverError.ToString()));
        }
        else
        {
            errorDetails.SetAlternativeBehaviour(()=>{},StringTableBase<StringTable>.Instance.GetString(StringTableAutoEnums.STR_INFORM_SERVER_UNEXPECTED_ERROR));
            ErrorReporter2.ShowError(errorDetails);
        }
    }

    /// <summary>
    /// Every popup uses the send-invite title; only the body text changes.
    /// </summary>
    void PopupMessage(string a_Information)
    {
        ErrorDialogData notificationParameters = new ErrorDialogData(
            StringTableBase<StringTable>.Instance.GetString(StringTableAutoEnums.STR_SOCIAL_SEND_INVITE_TITLE),
            a_Information);

        ErrorReporter2.ShowError(notificationParameters, null, true);
    }

    string GetPlayerName()
    {
        return getCleanName(Authentication.User.Instance().Username);
    }

    /// <summary>
    /// Case-insensitive comparison of the given name, as passed, against the logged-in username
    /// with its clan prefix removed. For example, with tag ABC the username [ABC]Pilot becomes
    /// Pilot, so the name pilot matches.
    /// </summary>
    bool IsCurrentUser(string a_name)
    {
        string trimmedName = GetPlayerName();
        return string.Compare(a_name, trimmedName, true) == 0;
    }

    /// <summary>
    /// Adds the bracketed clan tag if it is missing: with tag ABC, Pilot becomes [ABC]Pilot, and
    /// [ABC]Pilot stays as it is.
    /// </summary>
    string DecorateName(string a_name)
    {
        string clanPrefix = "["+ ClanHelpers.getEncapsulatingTag() +"]";

        if (a_name.StartsWith(clanPrefix) == false)
        {
            return clanPrefix + a_name;
        }

        return a_name;
    } 

    /// <summary>
    /// Reverses DecorateName: strips one leading bracketed clan tag if present and otherwise
    /// returns the name unchanged.
    /// </summary>
    string getCleanName(string a_name) 
    {
        string clanPrefix = "["+ ClanHelpers.getEncapsulatingTag() +"]";

        if ( a_name.StartsWith(clanPrefix) )
        {
            return a_name.Substring(clanPrefix.Length);
        }

        return a_name;
    }

    /// <summary>
    /// A roster change narrows the list through the filter, clears the busy flag, and redraws the
    /// notifications.
    /// </summary>
    void OnSquadRosterChanged(SquadRoster roster)
    {
        friendListPresenter.SetFilter(roster);
        friendListPresenter.SetBusy(false);
        DispatchGenericMessage(new GenericComponentMessage(MessageType.UpdateView, "SocialNotifications", string.Empty));
    }

    /// <summary>
    /// Runs both header-loading routines in parallel, and the RefreshData message goes out only
    /// after both finish. Each call builds a new collection, so overlapping refreshes run
    /// independently.
    /// </summary>
    void ResubmitFriendsList()
    {
        ParallelTaskCollection fetches = new ParallelTaskCollection();
        fetches.Add(friendListPresenter.LoadHeadersRoutine());
        fetches.Add(coreDetailsView.LoadHeadersRoutine());
        // Subscribed before Run, so completion is never missed.
        fetches.onComplete += DownloadedViewHolderData;
        TaskRunner.Instance.Run(fetches);
    }

    /// <summary>
    /// Tells the notifications component to re-read its data once the parallel loads are done.
    /// </summary>
    void DownloadedViewHolderData()
    {
        DispatchGenericMessage(new GenericComponentMessage(MessageType.RefreshData, "SocialNotifications", string.Empty));
    }

    void OnPlayerLoginSuccessful(FriendInviteDeclinedEvent message)
    {
        ResubmitFriendsList();
    }

    void OnRevokeFailed(FriendInviteDeclinedEvent message)
    {
        ResubmitFriendsList();
    }

    void OnBuffDataDownloaded (TaggedEntry message)
    {
        ResubmitFriendsList();
    }

	/// <summary>
	/// Created in SetView; used by PopulateFriendsList and the decline button path.
	/// </summary>
	BubbleSignal<IChainRoot> m_individualPlayerDetailsBubble;
    /// <summary>
    /// State object from Navigator that carries the event subscriptions; disposed and cleared in
    /// OnFrameworkDestroyed.
    /// </summary>
    BrawlModel friendListController;

}
