/*
 * Presents the in-battle player stats table. It keeps one InGameStatsRecord per player in
 * battleStatsDataList, and row i of battleStatsPlayerLayout always shows record i: records and
 * widgets are added together, and every sort ends by rewriting all widgets. Player data, clan info
 * and the friend list arrive through service callbacks, and friend events and the message bus
 * update the same records and friend-name sets. The remembered sort mode is reapplied on Show and
 * on stat updates. Initialize must run before any method that touches the layout.
 */
using System;
using System.Collections.Generic;
using Simulation;
using Simulation.Hardware.Weapons;
using SocialServiceLayer;
using Svelto.Context;
using Svelto.DataStructures;
using Svelto.Factories;
using Svelto.IoC;
using Svelto.ServiceLayer;
using UnityEngine;

partial class BattleStatsPresenter : IWaitForFrameworkDestruction, IWaitForFrameworkInitialization, Svelto.ES.Legacy.IComponent, IInjectionListener, IBattleStatsView, IGuiScreenView
{
    /// <summary>
    /// Set only by Initialize; every member except IsActive uses it without a null check.
    /// </summary>
    private BattleStatsPlayerLayout battleStatsPlayerLayout;
    /// <summary>
    /// Index i here matches widget i in the layout, so reordering this list must be followed by
    /// RefreshAllWidgets.
    /// </summary>
    private IList<InGameStatsRecord> battleStatsDataList = new List<InGameStatsRecord>();
    /// <summary>
    /// None selects the default order (team, then name); any other id sorts by that stat. SortList
    /// reapplies whichever mode is stored here.
    /// </summary>
    private InGameStatId currentSortHeaderId;
    private IList<BattleStatsSortButtonView> sortButtonViews = new List<BattleStatsSortButtonView>();
    private bool isDescendingSortOrder;
    /// <summary>
    /// Names with an accepted invite. It is filled even before their records exist, so _onCompleted
    /// can flag friends when it creates rows.
    /// </summary>
    private HashSet<string> friendNames = new HashSet<string>();
    private HashSet<string> invitedFriendRequests = new HashSet<string>();
    /// <summary>
    /// Names whose invite is pending. AddFriend accepts their request instead of sending a new one.
    /// </summary>
    private HashSet<string> recievedFriendRequests = new HashSet<string>();
    private bool isPrivateMatches;
    /// <summary>
    /// Set by MarkClosing and cleared by Open; while true, Hide refuses to close the screen.
    /// </summary>
    private bool isBattleOver;
    private BrawlModel cachedFriendModel;
    /// <summary>
    /// Holds its default value until the clan request answers, which is why UpdatePlayerWidget
    /// checks isInitialized first.
    /// </summary>
    private ReadOnlyDictionary<string, ClanInfo> clanInfoValues;

    void IInjectionListener.OnDependenciesInjected()
    {
        // EventRegistry is only set after injection, so the subscription cannot happen earlier.
        EventRegistry.Subscribe(new Action<string, int>(OnPlayerSlotAssigned));
    }

    void IWaitForFrameworkInitialization.OnFrameworkInitialized()
    {
        BuildView();
    }

    void IWaitForFrameworkDestruction.OnFrameworkDestroyed()
    {
        // A new delegate over the same target and method compares equal, so this removes the
        // delegate added in OnDependenciesInjected.
        EventRegistry.Unsubscribe(new Action<string, int>(OnPlayerSlotAssigned));
        battleStatsDataList.Clear();
    }

    /// <summary>
    /// The container sets these properties. Several getters are private, so only this class reads
    /// those dependencies.
    /// </summary>
    [Inject]
    public ScreenNavigator ScreenNavigator
    {
        private get { return _screenNavigator; }
        set { _screenNavigator = value; }
    }

    [Inject]
    public TargetingService TeamService
    {
        private get { return _teamService; }
        set { _teamService = value; }
    }

    [Inject]
    public GameOutcome MatchState
    {
        private get { return _matchState; }
        set { _matchState = value; }
    }

    [Inject]
    public IPurchaseFlow WidgetFactory
    {
        get { return _widgetFactory; }
        set { _widgetFactory = value; }
    }

    [Inject]
    public CommandBuilder CommandBuilder
    {
        private get { return _commandBuilder; }
        set { _commandBuilder = value; }
    }

    [Inject]
    public IGameObjectFactory GameObjectFactory
    {
        get { return _gameObjectFactory; }
        set { _gameObjectFactory = value; }
    }

    [Inject]
    public MessageBus EventRegistry
    {
        get { return _eventRegistry; }
        set { _eventRegistry = value; }
    }

    [Inject]
    public ServiceContainer ServiceRequestFactory
    {
        private get { return _serviceRequestFactory; }
        set { _serviceRequestFactory = value; }
    }

    [Inject]
    public ClanQueryService FriendService
    {
        private get { return _friendService; }
        set { _friendService = value; }
    }

    [Inject]
    public HudPresenter SettingsService
    {
        private get { return _settingsService; }
        set { _settingsService = value; }
    }

    [Inject]
    public ConfigService SocialService
    {
        private get { return _socialService; }
        set { _socialService = value; }
    }

    /// <summary>
    /// The atlas and rect getters return whatever SetAtlases stored, and null before it is called.
    /// </summary>
    public Texture2D GetIconAtlas()
    {
        return _iconAtlas;
    }

    private void SetIconAtlas(Texture2D texture)
    {
        _iconAtlas = texture;
    }

    public IDictionary<string, Rect> GetIconRects()
    {
        return _iconRects;
    }

    private void SetIconRects(IDictionary<string, Rect> rects)
    {
        _iconRects = rects;
    }

    public Texture2D GetFrameAtlas()
    {
        return _frameAtlas;
    }

    private void SetFrameAtlas(Texture2D texture)
    {
        _frameAtlas = texture;
    }

    public IDictionary<string, Rect> GetFrameRects()
    {
        return _frameRects;
    }

    private void SetFrameRects(IDictionary<string, Rect> rects)
    {
        _frameRects = rects;
    }

    #region Menu navigation

    public ScreenOpenResult Show()
    {
        // Sorting before anything else makes the rows reflect the stored sort mode each time the
        // screen opens.
        battleStatsPlayerLayout.Show();
        battleStatsPlayerLayout.SetOKButtonEnabled(MatchState.IsSet());
        SortList();

        // Once a match outcome is set, the screen moves to the popup layer and the layout switches
        // to its end-of-game state.
        if (MatchState.IsSet())
        {
            menuType = ScreenLayer.Popup;
            battleStatsPlayerLayout.GameEnded();
        }

        return ScreenOpenResult.Success;
    }

    public bool Hide()
    {
        // Returns true only when it actually hid the layout. It returns false after MarkClosing or
        // when the layout is already hidden.
        if (isBattleOver) return false;
        if (!battleStatsPlayerLayout.IsVisible()) return false;

        battleStatsPlayerLayout.Hide();
        return true;
    }

    public bool IsActive()
    {
        // Null-safe, so it can be asked before Initialize has run.
        if (battleStatsPlayerLayout == null) return false;
        return battleStatsPlayerLayout.gameObject.activeSelf;
    }

    public GuiScreens GetScreenType()
    {
        return GuiScreens.BattleStatsScreen;
    }

    public TopBarStyle GetTopBarStyle()
    {
        return TopBarStyle.FullScreenInterface;
    }

    public ShortCutMode GetShortCutMode()
    {
        return ShortCutMode.NoKeyboardInputAllowed;
    }

    public bool needsObservers
    {
        get
        {
            return MatchState.IsSet();
        }
    }

    public bool needsTopMenu
    {
        get
        {
            return false;
        }
    }

    public bool IsPersistent
    {
        get
        {
            return false;
        }
    }

    public void SetFocused(bool focused)
    {
    }

    /// <summary>
    /// Keeps the enum's default until Show sets Popup. GetLayer reports this value.
    /// </summary>
    public ScreenLayer menuType { get; private set; }

    ScreenLayer IGuiScreenView.GetLayer() { return menuType; }

    #endregion

    #region View Implementation

    public void Initialize(BattleStatsPlayerLayout _battleStatsPlayerLayout)
    {
        battleStatsPlayerLayout = _battleStatsPlayerLayout;
        // The layout starts hidden, and the service requests that follow need it already assigned
        // because their callbacks write widgets.
        battleStatsPlayerLayout.Hide();

        _subscribeToFriendEvents();

        RequestPlayerData();
    }

    public void RegisterSortButton(BattleStatsSortButtonView battleStatsSortButtonView)
    {
        // Each button's sort indicator is reset before the button is stored.
        battleStatsSortButtonView.ResetSorting();
        sortButtonViews.Add(battleStatsSortButtonView);
    }

    public void MarkClosing()
    {
        isBattleOver = true;
    }

    public void NavigateToStatsScreen()
    {
        ScreenNavigator.PopTo(GuiScreens.BattleStatsScreen);
    }

    public void LockScreen()
    {
        ScreenNavigator.SetInputLocked(true);
    }

    #endregion

    #region Data

    protected virtual void BuildView()
    {
        // Builds the view's game object from a stored resource name. It is virtual so subclasses
        // can build differently.
        GameObjectFactory.Build(ObfuscatedStrings.GetString(1517133965));
    }

    #endregion

    #region Data + View

    private void _subscribeToFriendEvents()
    {
        cachedFriendModel = FriendService.CreateState();
        // Both subscriptions, under two listener interfaces, route the same event type to
        // _onFriendInviteEvent.
        cachedFriendModel.Subscribe<IFriendEventListener, FriendInviteDeclinedEvent>(friendEvent =>
            {
                _onFriendInviteEvent(friendEvent);
            }, null);

        cachedFriendModel.Subscribe<IEventSubscriber2, FriendInviteDeclinedEvent>(friendEvent =>
            {
                _onFriendInviteEvent(friendEvent);
            }, null);
    }

    private void _onFriendInviteEvent(FriendInviteDeclinedEvent friendEvent)
    {
        // Only the first entry whose name matches the event's player is handled. Accepted and
        // pending statuses update the row; other statuses are ignored.
        for (int i = 0; i < friendEvent.FriendList.Count; i++)
        {
            if (friendEvent.FriendList[i].Name == friendEvent.PlayerName)
            {
                switch (friendEvent.FriendList[i].InviteStatus)
                {
                    case FriendInviteStatus.Accepted:
                        MarkAccepted(friendEvent.PlayerName);
                        break;
                    case FriendInviteStatus.InvitePending:
                        MarkPending(friendEvent.PlayerName);
                        break;
                }

                return;
            }
        }

        // Reached only when no entry matches; reports the player name together with the logged-in
        // username.
        Dictionary<string, string> data = new Dictionary<string, string>();
        data.Add(ObfuscatedStrings.GetString(1517133944), friendEvent.PlayerName);
        ErrorReporter.Report(ObfuscatedStrings.GetString(1517133933), Authentication.User.Instance().Username, null, data);
    }

    protected virtual void RequestPlayerData()
    {
        // Success goes to _onFriendListLoaded, failure to _onFriendListFailed.
        IServiceRequest request = ServiceRequestFactory.Create<FriendListRequest2>().SetAnswer(new ServiceAnswer<FriendListHolder>(_onFriendListLoaded, _onFriendListFailed));
        request.Execute();
    }

    private void _onFriendListFailed(ServiceBehaviour serviceBehaviour)
    {
        ErrorReporter.Report(serviceBehaviour.errorTitle, serviceBehaviour.errorBody, null, null);
        // After reporting, clan and player data are still loaded, so the table fills without
        // friend information.
        LoadClanAndPlayerData();
    }

    protected void LoadClanAndPlayerData()
    {
        // The two requests answer independently and in any order. If clan data comes first, the
        // refresh has no rows to update; rows created later read clanInfoValues themselves.
        SocialService.Create<IClanInfoRequest>().SetAnswer(new ServiceAnswer<ReadOnlyDictionary<string, ClanInfo>>((data) =>
            {
                clanInfoValues = data;
                RefreshAllWidgets();
            })).Execute();

        IServiceRequest2 service = SocialService.Create<IServiceRequest2>();
        service.SetAnswer(new ServiceAnswer<ReadOnlyDictionary<string, PlayerDataDependency>>(_onCompleted));
        service.Execute();
    }

    private void AddBattleStatDataForPlayer(string playerName, int score, bool isFriend, bool inviteWaiting)
    {
        InGameStatsRecord data = new InGameStatsRecord();
        // Every stat id is seeded with 0 because _sortPlayerByStat reads through the dictionary
        // indexer, which throws for a missing key.
        data.statValues.Add(InGameStatId.Kill, 0);
        data.statValues.Add(InGameStatId.RobotDestroyed, 0);
        data.statValues.Add(InGameStatId.KillAssist, 0);
        data.statValues.Add(InGameStatId.DestroyedCubes, 0);
        data.statValues.Add(InGameStatId.HealCubes, 0);
        data.statValues.Add(InGameStatId.Score, 0);
        data.statValues.Add(InGameStatId.Points, 0);
        data.statValues.Add(InGameStatId.CurrentKillStreak, 0);
        data.statValues.Add(InGameStatId.BestKillStreak, 0);
        data.playerName = playerName;
        // The score field receives the TeamId passed by _onCompleted, and IsTeamRed is asked about
        // it. isAlive carries the friend flag and isReady the sent-invite flag, as MarkAccepted
        // and MarkRequested also set them.
        data.score = score;
        data.isAlive = isFriend;
        data.isReady = inviteWaiting;
        battleStatsDataList.Add(data);
        // The widget is added first so that index Count - 1 exists when it is filled. Passing true
        // makes the red-team flag false for this row.
        battleStatsPlayerLayout.AddWidget();
        UpdatePlayerWidget(battleStatsDataList.Count - 1, true);
    }

    public void OnPlayerSlotAssigned(string name, int playerId)
    {
        for (int i = 0; i < battleStatsDataList.Count; i++)
        {
            // teamId stores the id delivered with the slot; UpdateStat and HighlightTeam match on
            // it later. Only the first record with the name is updated.
            if (battleStatsDataList[i].playerName == name)
            {
                battleStatsDataList[i].teamId = playerId;
                break;
            }
        }

        // When the id is the local player's, rows are highlighted and reset to the ascending
        // default order.
        if (TeamService.IsMe(TargetType.Player, playerId))
        {
            HighlightTeam(playerId);
            SortByDefault(false);
        }
    }

    public void UpdateStat(int playerId, InGameStatId statId, uint value)
    {
        for (int i = 0; i < battleStatsDataList.Count; i++)
        {
            // If no record carries this id, nothing changes.
            if (battleStatsDataList[i].teamId == playerId)
            {
                battleStatsDataList[i].statValues[statId] = value;
                break;
            }
        }

        // Sorting happens only while visible; Show sorts again when the screen opens.
        if (battleStatsPlayerLayout.IsVisible())
        {
            SortList();
        }
    }

    private void SortList()
    {
        if (currentSortHeaderId == InGameStatId.None)
        {
            SortByDefault(isDescendingSortOrder);
        }
        else
        {
            SortByStat(currentSortHeaderId, isDescendingSortOrder);
        }
    }

    public void RefreshAllWidgets()
    {
        for (int i = 0; i < battleStatsDataList.Count; i++)
        {
            UpdatePlayerWidget(i, false);
        }
    }

    public void HighlightTeam(int playerId)
    {
        for (int i = 0; i < battleStatsDataList.Count; i++)
        {
            battleStatsPlayerLayout.SetTeamColour(i,
                battleStatsDataList[i].teamId == playerId,
                TeamService.IsTeamRed(battleStatsDataList[i].score));
        }
    }

    private void UpdatePlayerWidget(int id, bool _currentPlayer)
    {
        // True only for rows refreshed with false whose record counts as red team.
        bool currentPlayer = !_currentPlayer && TeamService.IsTeamRed(battleStatsDataList[id].score);
        string playerName = battleStatsDataList[id].playerName;

        string clanName = string.Empty;

        ClanInfo clanInfo;
        // The clan label stays empty until clan data has arrived and contains this player.
        if (clanInfoValues.isInitialized && clanInfoValues.TryGetValue(playerName, out clanInfo))
        {
            clanName = string.Format(ObfuscatedStrings.GetString(1517041783), ObfuscatedStrings.GetString(1517073067), clanInfo.ClanName, ObfuscatedStrings.GetString(1517073019));
        }

        battleStatsPlayerLayout.UpdatePlayerWidget(id, TeamService.IsMe(TargetType.Player, battleStatsDataList[id].teamId), currentPlayer, playerName, battleStatsDataList[id].isAlive, battleStatsDataList[id].isReady, isPrivateMatches, clanName);

        // Pushes every seeded or updated stat to the row's labels.
        foreach (KeyValuePair<InGameStatId, uint> kvp in battleStatsDataList[id].statValues)
            battleStatsPlayerLayout.SetStatsLabel(id, kvp.Key, kvp.Value);
    }

    #endregion

    #region Button interactions

    /// <summary>
    /// Implementations return a positive value to move the first record after the second; zero
    /// keeps their order.
    /// </summary>
    private delegate int PlayerComparison(InGameStatsRecord playerOne, InGameStatsRecord playerTwo, bool isDescending, InGameStatId sortHeader);

    public void AddFriend(string name)
    {
        // A pending incoming request is accepted; otherwise a new request is sent. In both
        // branches the row is marked right after Execute, without waiting for the answer.
        if (recievedFriendRequests.Contains(name))
        {
            IServiceRequest acceptResponse = ServiceRequestFactory.Create<IAcceptFriendInviteRequest, string>(name).SetAnswer(new ServiceAnswer<IList<Friend>>
                (data =>
                    {
                        Utility.Console.Log(ObfuscatedStrings.GetString(1517133880));
                    }, _onFriendRequestFailed));
            acceptResponse.Execute();

            MarkAccepted(name);
        }
        else
        {
            IServiceRequest requestFriend = ServiceRequestFactory.Create<IFriendRequest2, string>(name).SetAnswer(new ServiceAnswer<IList<Friend>>
                (_onFriendRequestSent, _onFriendRequestFailed));

            requestFriend.Execute();

            MarkRequested(name);
        }
    }

    private void _onFriendRequestSent(IList<Friend> friends)
    {
        Utility.Console.Log(ObfuscatedStrings.GetString(1517133854));
    }

    private void _onFriendRequestFailed(ServiceBehaviour serviceBehaviour)
    {
        ErrorReporter2.ShowError(serviceBehaviour);
    }

    public void MarkRequested(string name)
    {
        // Only names that already have a record are added to invitedFriendRequests and shown as
        // requested.
        for (int i = 0; i < battleStatsDataList.Count; i++)
        {
            if (battleStatsDataList[i].playerName == name)
            {
                invitedFriendRequests.Add(name);
                battleStatsDataList[i].isReady = true;
                battleStatsPlayerLayout.UpdateFriendStatus(i, false, true, isPrivateMatches);
                break;
            }
        }
    }

    public void MarkPending(string name)
    {
        // Changes no widget; it only records the name when a matching row exists.
        for (int i = 0; i < battleStatsDataList.Count; i++)
        {
            if (battleStatsDataList[i].playerName == name)
            {
                recievedFriendRequests.Add(name);
                break;
            }
        }
    }

    public void MarkAccepted(string name)
    {
        for (int i = 0; i < battleStatsDataList.Count; i++)
        {
            if (battleStatsDataList[i].playerName == name)
            {
                // Clears both request sets so AddFriend will not try to accept again, then shows
                // the row as a friend.
                invitedFriendRequests.Remove(name);
                recievedFriendRequests.Remove(name);
                battleStatsDataList[i].isReady = false;
                battleStatsDataList[i].isAlive = true;
                battleStatsPlayerLayout.UpdateFriendStatus(i, true, false, isPrivateMatches);
                break;
            }
        }
    }

    public void SortByStat(InGameStatId sortHeader, bool isDescending)
    {
        isDescendingSortOrder = isDescending;
        currentSortHeaderId = sortHeader;

        // _sortDataBy reads isDescendingSortOrder from the field, so it must be stored first.
        _sortDataBy(_sortPlayerByStat, currentSortHeaderId);

        RefreshAllWidgets();
    }

    public void SortByDefault(bool isDescending)
    {
        isDescendingSortOrder = isDescending;
        currentSortHeaderId = InGameStatId.None;

        // Sorting by team after the name pass keeps names in order inside each team, because the
        // swap sort never exchanges equal items. For example, a(blue), B(red), C(red) becomes B,
        // C, a.
        _sortDataBy(_sortPlayerByName, InGameStatId.None);
        _sortDataBy(_sortPlayerByTeam, InGameStatId.None);

        RefreshAllWidgets();
    }

    private int _sortPlayerByStat(InGameStatsRecord playerOne, InGameStatsRecord playerTwo, bool isDescending, InGameStatId sortHeader)
    {
        // With isDescending false the larger value comes first: 5 against 3 returns -1, so no swap
        // happens. With true the smaller value comes first.
        if (playerOne.statValues[sortHeader] > playerTwo.statValues[sortHeader])
        {
            return isDescending ? 1 : -1;
        }
        else if (playerOne.statValues[sortHeader] < playerTwo.statValues[sortHeader])
        {
            return isDescending ? -1 : 1;
        }

        return 0;
    }

    private int _sortPlayerByTeam(InGameStatsRecord playerOne, InGameStatsRecord playerTwo, bool isDescending, InGameStatId sortHeader)
    {
        bool isRedOne = TeamService.IsTeamRed(playerOne.score);
        bool isRedTwo = TeamService.IsTeamRed(playerTwo.score);

        // With isDescending false red rows come before blue ones.
        if (isRedOne && !isRedTwo)
        {
            return isDescending ? 1 : -1;
        }
        else if (!isRedOne && isRedTwo)
        {
            return isDescending ? -1 : 1;
        }

        return 0;
    }

    private int _sortPlayerByName(InGameStatsRecord playerOne, InGameStatsRecord playerTwo, bool isDescending, InGameStatId sortHeader)
    {
        // Case-insensitive and ignoring the direction flag, so names always ascend.
        return string.Compare(playerOne.playerName, playerTwo.playerName, true);
    }

    /// <summary>
    /// A bubble sort that remembers the last swap position. Items past it are already in place, so
    /// the next pass stops there, and the loop ends after a pass with no swap. For example, with 4
    /// items and a last swap at i = 2, the next pass compares only up to i = 1.
    /// </summary>
    private void _sortDataBy(PlayerComparison compare, InGameStatId sortHeader)
    {
        var positions = battleStatsDataList.Count;
        int swaped;
        do
        {
            swaped = 0;
            for (int i = 1; i <= positions - 1; i++)
            {
                //If the current element is bigger than the next, we swap them
                if (compare(battleStatsDataList[i - 1], battleStatsDataList[i], isDescendingSortOrder, sortHeader) > 0)
                {
                    var temp = battleStatsDataList[i - 1];
                    battleStatsDataList[i - 1] = battleStatsDataList[i];
                    battleStatsDataList[i] = temp;
                    swaped = i;
                }
            }
            //The elements after the last swap are already sorted
            positions = swaped;
        } while (swaped != 0);
    }

    public void Open()
    {
        // Clearing the flag lets Hide work again. Input stays locked until something unlocks the
        // navigator.
        isBattleOver = false;
        LockScreen();

        SetSessionStateCommand command = CommandBuilder.Build<SetSessionStateCommand>();
        command.Execute();
    }

    internal void SetAtlases(Texture2D iconAtlas, IDictionary<string, Rect> iconRects, Texture2D frameAtlas, IDictionary<string, Rect> frameRects)
    {
        SetIconAtlas(iconAtlas);
        SetIconRects(iconRects);
        SetFrameAtlas(frameAtlas);
        SetFrameRects(frameRects);
    }

    private void _onFriendListLoaded(FriendListHolder friendList)
    {
        ApplyFriendList(friendList.Friends);
    }

    private void ApplyFriendList(IList<Friend> friends)
    {
        for (int i = 0; i < friends.Count; i++)
        {
            switch (friends[i].InviteStatus)
            {
                case FriendInviteStatus.Accepted:
                    friendNames.Add(friends[i].Name);
                    MarkAccepted(friends[i].Name);
                    break;
                case FriendInviteStatus.InvitePending:
                    MarkPending(friends[i].Name);
                    break;
                case FriendInviteStatus.InviteSent:
                    MarkRequested(friends[i].Name);
                    break;
            }
        }
    }

    void _onCompleted(ReadOnlyDictionary<string, PlayerDataDependency> result)
    {
        // One row is created per entry, in dictionary enumeration order, with friend and invite
        // flags taken from sets filled earlier.
        foreach (var kvp in result)
        {
            AddBattleStatDataForPlayer(
                kvp.Value.PlayerName,
                kvp.Value.TeamId,
                friendNames.Contains(kvp.Value.PlayerName),
                invitedFriendRequests.Contains(kvp.Value.PlayerName));
        }

        // Once every row exists, the OK button is disabled and repositioned under them.
        battleStatsPlayerLayout.SetOKButtonEnabled(false);
        battleStatsPlayerLayout.PlaceOKButton();
    }

    #endregion

    private ScreenNavigator _screenNavigator;
    private TargetingService _teamService;
    private GameOutcome _matchState;
    private IPurchaseFlow _widgetFactory;
    private CommandBuilder _commandBuilder;
    private IGameObjectFactory _gameObjectFactory;
    private MessageBus _eventRegistry;
    private ServiceContainer _serviceRequestFactory;
    private ClanQueryService _friendService;
    private HudPresenter _settingsService;
    private ConfigService _socialService;

    private Texture2D _iconAtlas;
    private IDictionary<string, Rect> _iconRects;
    private Texture2D _frameAtlas;
    private IDictionary<string, Rect> _frameRects;
}
