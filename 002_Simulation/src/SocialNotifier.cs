/*
 * Shows social, party and clan events to the player as text messages. When injection completes,
 * OnDependenciesInjected builds one message command that every notification goes through, creates
 * a model from the friends source and subscribes one handler per event type on it. If the login
 * registry reports offline, it also waits for the registry's received event, then fetches result
 * entries and the friend list. Each message is a localized string with a name or title substituted
 * in. OnFrameworkDestroyed disposes the model.
 */
using System.Collections.Generic;
using Svelto.Context;
using Svelto.IoC;

internal sealed class SocialNotifier : IWaitForFrameworkDestruction, IInjectionListener
{
    /// <summary>
    /// Reused for every notification: ShowMessage sets its text and then executes it.
    /// </summary>
    private ForwardStringCommand messageCommand;
    private BrawlModel brawlModel;
    /// <summary>
    /// Built from LoginStateSource; only consulted for online state and its received event.
    /// </summary>
    private IMessageRegistry messageRegistry;
    private CommandBuilder popupFactory;
    private ClanQueryService friendsSubscriptionSource;
    private ServiceContainer serviceRequests;
    private MessageBusFactory loginStateSource;

    [Inject]
    internal CommandBuilder PopupFactory
    {
        private get
        {
            return popupFactory;
        }

        set
        {
            popupFactory = value;
        }
    }

    [Inject]
    internal ClanQueryService FriendsSubscriptionSource
    {
        private get
        {
            return friendsSubscriptionSource;
        }

        set
        {
            friendsSubscriptionSource = value;
        }
    }

    [Inject]
    internal ServiceContainer ServiceRequests
    {
        get
        {
            return serviceRequests;
        }

        private set
        {
            serviceRequests = value;
        }
    }

    [Inject]
    internal MessageBusFactory LoginStateSource
    {
        private get
        {
            return loginStateSource;
        }

        set
        {
            loginStateSource = value;
        }
    }

    /// <summary>
    /// Needs PopupFactory, LoginStateSource and FriendsSubscriptionSource already injected, since
    /// all three are used straight away.
    /// </summary>
    public void OnDependenciesInjected()
    {
        messageCommand = PopupFactory.Build<ForwardStringCommand>();

        messageRegistry = LoginStateSource.Build();

        // Subscribes only when offline; if already online, OnSignInSuccessful is not hooked here,
        // so the item and friend list requests it sends are not made.
        if (!messageRegistry.IsOnline())
        {
            messageRegistry.GetReceivedEvent().Add(new System.EventHandler(OnSignInSuccessful));
        }

        brawlModel = FriendsSubscriptionSource.CreateState();

        // Shown for every change raised by the model, with no details substituted.
        brawlModel.AddChanged(new System.Action(OnGeneralAlert));

        // Completion always shows the same fixed message, with nothing substituted.
        brawlModel.AddCompleted(new System.Action(() => ShowMessage(StringTableBase<StringTable>.Instance.GetString(ObfuscatedStrings.GetString(1517146139)))));

        // Shows a message only when the response is InviteResponseReceived and the ready state is
        // Ready; any other pairing stays silent.
        brawlModel.Subscribe<IPlatoonChangeListener, string, cuu>(new System.Action<string, cuu>((string playerName, cuu response) => {
            if (response.afig == InviteResponse.InviteResponseReceived && response.afih == LobbyPlayer.PlayerReadyState.Ready) ShowMessage(StringTableBase<StringTable>.Instance.GetReplaceString(ObfuscatedStrings.GetString(1517147024), ObfuscatedStrings.GetString(1517038979), playerName));
        }), null);

        brawlModel.Subscribe<IPhotonHandler, string, LobbyPlayer.PlayerReadyState>(new System.Action<string, LobbyPlayer.PlayerReadyState>(OnPlayerReadyStateChanged), null);

        // Another player's name gets a message naming them; the local user's own name gets a
        // separate fixed message.
        brawlModel.Subscribe<IPlatoonUpdateListener, string>(new System.Action<string>((string playerName) => {
            if (playerName != Authentication.User.Instance().Username) ShowMessage(StringTableBase<StringTable>.Instance.GetReplaceString(ObfuscatedStrings.GetString(1517146963), ObfuscatedStrings.GetString(1517038979), playerName));
            else ShowMessage(StringTableBase<StringTable>.Instance.GetString(ObfuscatedStrings.GetString(1517146928)));
        }), null);

        brawlModel.Subscribe<IEventHandler2>(new System.Action(() => {
            ShowMessage(StringTableBase<StringTable>.Instance.GetString(ObfuscatedStrings.GetString(1517147003)));
        }), null);

        brawlModel.Subscribe<IPlatoonInviteListener, NamedPosition>(new System.Action<NamedPosition>(OnNamedInviteReceived), null);

        brawlModel.Subscribe<IPlatoonEventListener>(new System.Action(() => {
            ShowMessage(StringTableBase<StringTable>.Instance.GetString(ObfuscatedStrings.GetString(1517147079)));
        }), null);

        brawlModel.Subscribe<IFriendsListener, FriendInviteDeclinedEvent>(new System.Action<FriendInviteDeclinedEvent>((FriendInviteDeclinedEvent declinedEvent) => {
            // Localization.Get returns a template and Replace swaps the placeholder for the name;
            // if the template lacks the placeholder the text is shown unchanged.
            ShowMessage(Localization.Get(ObfuscatedStrings.GetString(1517146867)).Replace(ObfuscatedStrings.GetString(1517146180), declinedEvent.PlayerName));
        }), null);

        // Online status picks one of two templates; the list argument is ignored.
        brawlModel.Subscribe<IFriendStatusListener, Friend, System.Collections.Generic.IList<Friend>>(new System.Action<Friend, System.Collections.Generic.IList<Friend>>((Friend friend, System.Collections.Generic.IList<Friend> friends) => {
            if (friend.IsOnline) ShowMessage(Localization.Get(ObfuscatedStrings.GetString(1517146832)).Replace(ObfuscatedStrings.GetString(1517146814), friend.Name));
            else ShowMessage(Localization.Get(ObfuscatedStrings.GetString(1517146799)).Replace(ObfuscatedStrings.GetString(1517146814), friend.Name));
        }), null);

        brawlModel.Subscribe<IEventSubscriber2, FriendInviteDeclinedEvent>(new System.Action<FriendInviteDeclinedEvent>(OnFriendInviteDeclined), null);

        brawlModel.Subscribe<IClanInviteListener, ResultEntry, ResultEntry[]>(new System.Action<ResultEntry, ResultEntry[]>((ResultEntry entry, ResultEntry[] entries) => {
            // Both title and description are substituted, each into its own placeholder.
            ShowMessage(Localization.Get(ObfuscatedStrings.GetString(1517146774)).Replace(ObfuscatedStrings.GetString(1517146180), entry.Title).Replace(ObfuscatedStrings.GetString(1517146746), entry.Description));
        }), null);

        // Handled by OnMembersSorted, which filters on the result before showing anything.
        brawlModel.Subscribe<MembersSortedMessage, ClanMemberEntry[], AuthResult>(new System.Action<ClanMemberEntry[], AuthResult>(OnMembersSorted), null);

        brawlModel.Subscribe<MembersLoadRequest, ClanMemberEntry[], ClanMemberEntry>(new System.Action<ClanMemberEntry[], ClanMemberEntry>((ClanMemberEntry[] members, ClanMemberEntry member) => {
            // The array argument is ignored; only the single member's name is used.
            ShowMessage(Localization.Get(ObfuscatedStrings.GetString(1517146731)).Replace(ObfuscatedStrings.GetString(1517146814), member.Name));
        }), null);

        brawlModel.Subscribe<MembersRefreshRequest, ClanMemberEntry[], ClanMemberEntry>(new System.Action<ClanMemberEntry[], ClanMemberEntry>(OnMemberRemoved), null);
    }

    /// <summary>
    /// Clearing the field after Dispose makes a second call a no-op.
    /// </summary>
    public void OnFrameworkDestroyed()
    {
        if (brawlModel != null)
        {
            brawlModel.Dispose();

            brawlModel = null;
        }
    }

    /// <summary>
    /// Because the command is shared, each call replaces the previous text before executing.
    /// </summary>
    private void ShowMessage(string message)
    {
        messageCommand.WithText(message);
        messageCommand.Execute();
    }

    private void OnSignInSuccessful(object sender, System.EventArgs args)
    {
        // A new delegate for the same method compares equal to the one added, so this removal
        // works and sign-in handling runs at most once per subscription.
        messageRegistry.GetReceivedEvent().Remove(new System.EventHandler(OnSignInSuccessful));

        ((Svelto.ServiceLayer.IServiceRequestFactory)ServiceRequests).Create<IItemRequest>().SetAnswer(new Svelto.ServiceLayer.ServiceAnswer<ResultEntry[]>(new System.Action<ResultEntry[]>(OnResultsReceived), new System.Action<Svelto.ServiceLayer.ServiceBehaviour>(OnResultsRequestFailed))).Execute();

        FriendListRequest2 request = ((Svelto.ServiceLayer.IServiceRequestFactory)ServiceRequests).Create<FriendListRequest2>();

        // Cancelled is cleared before the answer is attached and the request executed.
        request.SetCancelled(false);

        // A failed friend list request is only logged; no message is shown.
        request.SetAnswer(new Svelto.ServiceLayer.ServiceAnswer<FriendListHolder>(new System.Action<FriendListHolder>(OnFriendsReceived), new System.Action<Svelto.ServiceLayer.ServiceBehaviour>((Svelto.ServiceLayer.ServiceBehaviour behaviour) => {
            global::Utility.Console.Log(ObfuscatedStrings.GetString(1517146164));
        })));

        request.Execute();
    }

    private void OnFriendsReceived(FriendListHolder holder)
    {
        // One message per friend whose invite is pending; other friends and an empty list produce
        // nothing.
        for (int index = 0; index < holder.Friends.Count; index++)
        {
            Friend friend = holder.Friends[index];

            if (friend.InviteStatus == FriendInviteStatus.InvitePending) ShowMessage(Localization.Get(ObfuscatedStrings.GetString(1517146215)).Replace(ObfuscatedStrings.GetString(1517146180), friend.Name));
        }
    }

    private void OnGeneralAlert()
    {
        ShowMessage(StringTableBase<StringTable>.Instance.GetString(ObfuscatedStrings.GetString(1517147133)));
    }

    private void OnNamedInviteReceived(NamedPosition position)
    {
        ShowMessage(StringTableBase<StringTable>.Instance.GetReplaceString(ObfuscatedStrings.GetString(1517147110), ObfuscatedStrings.GetString(1517038979), position.Name));
    }

    private void OnPlayerReadyStateChanged(string playerName, LobbyPlayer.PlayerReadyState state)
    {
        // The ready state argument is not used; every change gets the same template with the
        // player's name.
        ShowMessage(StringTableBase<StringTable>.Instance.GetReplaceString(ObfuscatedStrings.GetString(1517147055), ObfuscatedStrings.GetString(1517038979), playerName));
    }

    private void OnFriendInviteDeclined(FriendInviteDeclinedEvent declinedEvent)
    {
        ShowMessage(StringTableBase<StringTable>.Instance.GetReplaceString(ObfuscatedStrings.GetString(1517146902), ObfuscatedStrings.GetString(1517038979), declinedEvent.PlayerName));
    }

    private void OnMemberRemoved(ClanMemberEntry[] members, ClanMemberEntry member)
    {
        // A null member shows nothing.
        if (member != null) ShowMessage(Localization.Get(ObfuscatedStrings.GetString(1517146701)).Replace(ObfuscatedStrings.GetString(1517146814), member.Name));
    }

    private void OnResultsReceived(ResultEntry[] entries)
    {
        for (int index = 0; index < entries.Length; index++)
        {
            ResultEntry entry = entries[index];

            // Same two placeholders as the clan invite message, filled from the entry's title and
            // description.
            ShowMessage(Localization.Get(ObfuscatedStrings.GetString(1517146677)).Replace(ObfuscatedStrings.GetString(1517146180), entry.Title).Replace(ObfuscatedStrings.GetString(1517146746), entry.Description));
        }
    }

    private void OnResultsRequestFailed(Svelto.ServiceLayer.ServiceBehaviour behaviour)
    {
        global::Utility.Console.LogError(ObfuscatedStrings.GetString(1517146648), true);
    }

    /// <summary>
    /// Stays silent when Message equals the local username or IsValid has no value. Otherwise
    /// IsValid true picks the first template and false the second, e.g. IsValid false with Message
    /// set to a name shows the second template with that name.
    /// </summary>
    private void OnMembersSorted(ClanMemberEntry[] members, AuthResult result)
    {
        bool expected = true;
        // Message is treated as a player name here: compared with the local username and
        // substituted into the text.
        if (result.Message.Equals(Authentication.User.Instance().Username))
        {
            return;
        }

        if (result.IsValid.HasValue)
        {
            System.Nullable<bool> isValid = result.IsValid;

            if (isValid.GetValueOrDefault() == expected && isValid.HasValue)
            {
                ShowMessage(Localization.Get(ObfuscatedStrings.GetString(1517147620)).Replace(ObfuscatedStrings.GetString(1517146814), result.Message));
            }
            else
            {
                ShowMessage(Localization.Get(ObfuscatedStrings.GetString(1517147598)).Replace(ObfuscatedStrings.GetString(1517146814), result.Message));
            }
        }
    }
}
