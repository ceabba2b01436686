/*
 * Drives a clan invitation dialog. It receives component messages from its view and keeps the
 * typed username. It sends an invite request through the injected service container and sends the
 * result back to the view as Show, SetData and RefreshData messages. SetView must be called before
 * any message arrives, because almost every branch uses _view. While the name field has focus,
 * keyboard shortcuts are switched off, and the earlier shortcut mode is restored on unfocus. An
 * empty name and each recognised failure code both end up as text packed into one shared string
 * container, which the view is told to display.
 */
using Mothership.GUI.Clan;
using Mothership.GUI.Social;
using Robocraft.GUI;
using Svelto.IoC;
using Svelto.ServiceLayer;

sealed class ClanInvitationPresenter
{
    /// <summary>
    /// Tracks whether shortcuts are currently suppressed, so repeated focus or unfocus messages
    /// cannot overwrite _previousShortCutMode.
    /// </summary>
    private bool _allowingKeyboardEvents = false;

    private ClanInvitationView _view;

    /// <summary>
    /// Holds the last text that passed the filters in TextEntryChanged. An empty value means there
    /// is no usable name, and both the button path and the submit path turn that into the
    /// invalid-name message.
    /// </summary>
    private string _newClanMember = string.Empty;

    /// <summary>
    /// Shortcut mode captured on focus and restored on unfocus. It only has meaning while
    /// _allowingKeyboardEvents is true.
    /// </summary>
    private ShortCutMode _previousShortCutMode;

    private ServiceContainer _serviceContainer;

    private ShortCutService _shortCutService;

    private LoadingIndicator _loadingIndicator;

    /// <summary>
    /// One data container reused for every error text. It is refilled before each SetData broadcast
    /// and handed to the view as the message payload.
    /// </summary>
    private StringDataContainer _bindablePropertyString = new StringDataContainer(string.Empty);

    /// <summary>
    /// Injected by the IoC container. SendClanInvite reads it as an IServiceRequestFactory to
    /// create the invite request.
    /// </summary>
    [Inject]
    internal ServiceContainer RequestFactory
    {
        private get { return _serviceContainer; }
        set { _serviceContainer = value; }
    }

    /// <summary>
    /// Used to block and later restore keyboard shortcuts while the name field has focus.
    /// </summary>
    [Inject]
    internal ShortCutService ShortCutService
    {
        private get { return _shortCutService; }
        set { _shortCutService = value; }
    }

    /// <summary>
    /// Overlay shown while an invite request is in flight and hidden by both answer handlers.
    /// </summary>
    [Inject]
    internal LoadingIndicator LoadingOverlay
    {
        private get { return _loadingIndicator; }
        set { _loadingIndicator = value; }
    }

    public void SetView(ClanInvitationView view)
    {
        _view = view;
    }

    /// <summary>
    /// Dispatches view messages by message type and by sender or target id. Messages of any other
    /// class, and message types not listed below, are ignored.
    /// </summary>
    public void OnComponentMessage(object message)
    {
        if (message is GenericComponentMessage)
        {
            var genericComponentMessage = message as GenericComponentMessage;

            switch (genericComponentMessage.Message)
            {
                case MessageType.ButtonClicked:
                    // Invite button: the invite is sent only when a filtered name is held;
                    // otherwise the invalid-name message is shown.
                    if (genericComponentMessage.Originator == ObfuscatedStrings.GetString(1517038074))
                    {
                        if (!string.IsNullOrEmpty(_newClanMember))
                        {
                            SendClanInvite();
                        }
                        else
                        {
                            EmptyUserNameEntry();
                        }
                    }
                    else if (genericComponentMessage.Originator == ObfuscatedStrings.GetString(1517038049))
                    {
                        // Closing hides the whole dialog by deactivating the view's GameObject.
                        // The typed name is not cleared.
                        _view.gameObject.SetActive(false);
                    }
                    else if (genericComponentMessage.Originator == ObfuscatedStrings.GetString(1517038017))
                    {
                        // Dismisses the success popup that HandleSendClanInviteSuccess shows.
                        _view.BroadcastDownGenericMessage(new GenericComponentMessage(MessageType.Hide, ObfuscatedStrings.GetString(1517037987), ClanGUIStrings.CLAN_SUCCESSFUL_INVITE_POPUP));
                    }
                    break;
                case MessageType.TextEntryChanged:
                    if (genericComponentMessage.Originator == ObfuscatedStrings.GetString(1517030448))
                    {
                        // The text is cleaned in place. It is kept if TryClean succeeds or
                        // HasMarker finds a marker; otherwise the name resets to empty, so the
                        // send paths treat it as missing.
                        var currentText = genericComponentMessage.Data.UnpackData<string>();

                        if (TextFilters.TryClean(ref currentText) || TextFilters.HasMarker(ref currentText))
                        {
                            _newClanMember = currentText;
                        }
                        else
                        {
                            _newClanMember = string.Empty;
                        }
                    }
                    break;
                case MessageType.TextEntrySubmitted:
                    // Submitting from the text field follows the same rule as the invite button.
                    if (genericComponentMessage.Originator == ObfuscatedStrings.GetString(1517030448))
                    {
                        if (!string.IsNullOrEmpty(_newClanMember))
                        {
                            SendClanInvite();
                        }
                        else
                        {
                            EmptyUserNameEntry();
                        }
                    }
                    break;
                // Losing and gaining focus on the name field toggle shortcut suppression off and
                // on.
                case MessageType.OnUnfocus:
                    if (genericComponentMessage.Originator == ObfuscatedStrings.GetString(1517030448))
                    {
                        AllowingKeyboardEvents(false);
                    }
                    break;
                case MessageType.OnFocus:
                    if (genericComponentMessage.Originator == ObfuscatedStrings.GetString(1517030448))
                    {
                        AllowingKeyboardEvents(true);
                    }
                    break;
                case MessageType.Show:
                    // Opening the dialog activates it and asks the view to move keyboard focus to
                    // the name field.
                    if (genericComponentMessage.Target == ObfuscatedStrings.GetString(1517037987))
                    {
                        _view.gameObject.SetActive(true);
                        _view.BroadcastDownGenericMessage(new GenericComponentMessage(MessageType.SetFocus, ObfuscatedStrings.GetString(1517030448), string.Empty));
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Changes shortcut handling only when the state really changes. Turning it on saves the
    /// current mode and blocks all keyboard shortcuts; turning it off restores the saved mode.
    /// Example: two OnFocus messages in a row save the mode once, so the second cannot overwrite it
    /// with NoKeyboardInputAllowed.
    /// </summary>
    void AllowingKeyboardEvents(bool isAllow)
    {
        if (isAllow != _allowingKeyboardEvents)
        {
            _allowingKeyboardEvents = isAllow;

            if (isAllow)
            {
                _previousShortCutMode = ShortCutService.GetShortCutMode();
                ShortCutService.SetShortCutMode(ShortCutMode.NoKeyboardInputAllowed);
            }
            else
            {
                ShortCutService.SetShortCutMode(_previousShortCutMode);
            }
        }
    }

    void EmptyUserNameEntry()
    {
        // Packs the localized invalid-username text, then shows the error label and fills it
        // through SetData with that container.
        _bindablePropertyString.PackData(StringTableBase<StringTable>.Instance.GetString("StringUsernameInvalid"));

        _view.BroadcastDownGenericMessage(new GenericComponentMessage(MessageType.Show, string.Empty, ObfuscatedStrings.GetString(1517037916)));
        _view.BroadcastDownGenericMessage(new GenericComponentMessage(MessageType.SetData, ObfuscatedStrings.GetString(1517037916), string.Empty, _bindablePropertyString));
    }

    void SendClanInvite()
    {
        // The "invite_player" key is the same one both answer handlers use to hide the overlay.
        LoadingOverlay.ShowLoadingScreen("invite_player", false);

        IServiceRequestFactory requestFactory = RequestFactory;
        // A new request is created for each call, given the name and wired to the success and
        // failure handlers before Execute.
        var requestClanInvite = requestFactory.Create<ClanInviteRequest>();
        requestClanInvite.Inject(_newClanMember);
        requestClanInvite.SetAnswer(new ServiceAnswer<ClanMemberEntry[]>(HandleSendClanInviteSuccess, HandleSendClanInviteFailed));
        requestClanInvite.Execute();
    }

    /// <summary>
    /// Hides the overlay, shows the success popup inside the view and bubbles a RefreshData message
    /// up the view hierarchy.
    /// </summary>
    void HandleSendClanInviteSuccess(ClanMemberEntry[] users)
    {
        LoadingOverlay.HideLoadingScreen("invite_player");

        _view.BroadcastDownGenericMessage(new GenericComponentMessage(MessageType.Show, ObfuscatedStrings.GetString(1517037987), ClanGUIStrings.CLAN_SUCCESSFUL_INVITE_POPUP));
        _view.BubbleUpGenericMessage(new GenericComponentMessage(MessageType.RefreshData, ObfuscatedStrings.GetString(1517037987), ObfuscatedStrings.GetString(1517037890)));
    }

    /// <summary>
    /// Maps known social error codes to localized texts. For any code not listed, bInvalidUser
    /// becomes false and only the overlay is hidden, so no sound plays and no message appears.
    /// </summary>
    void HandleSendClanInviteFailed(ServiceBehaviour serviceBehaviour)
    {
        var bInvalidUser = true;

        LoadingOverlay.HideLoadingScreen("invite_player");

        var webServicesError = (SocialErrorCode) serviceBehaviour.errorCode;

        switch (webServicesError)
        {
            case SocialErrorCode.STR_SOCIAL_REASON_USER_DOES_NOT_EXIST:
                _bindablePropertyString.PackData(StringTableBase<StringTable>.Instance.GetString("StringUsernameDoesNotExist"));
                break;
            case SocialErrorCode.STR_SOCIAL_REASON_AUTO_DECLINED_FRIEND_OR_CLAN:
                _bindablePropertyString.PackData(StringTableBase<StringTable>.Instance.GetString("StringHasDeclinedClanInvitations"));
                break;
            case SocialErrorCode.STR_SOCIAL_REASON_TARGET_ALREADY_IN_CLAN:
                _bindablePropertyString.PackData(StringTableBase<StringTable>.Instance.GetString("StringUserAlreadyInAClan"));
                break;
            case SocialErrorCode.STR_SOCIAL_REASON_INVITE_ALREADY_SENT:
                _bindablePropertyString.PackData(StringTableBase<StringTable>.Instance.GetString("StringClanInviteAlreadySent"));
                break;
            case SocialErrorCode.STR_SOCIAL_REASON_CLAN_RANK_TOO_LOW:
                _bindablePropertyString.PackData(StringTableBase<StringTable>.Instance.GetString("StringTooLowRankToInvitePlayer"));
                break;
            case SocialErrorCode.STR_SOCIAL_REASON_INVALID_USERNAME:
                _bindablePropertyString.PackData(StringTableBase<StringTable>.Instance.GetString("StringUsernameInvalid"));
                break;
            default:
                bInvalidUser = false;
                break;
        }
        // Plays a sound event on the view's object, then shows and fills the same error label that
        // EmptyUserNameEntry uses.
        if (bInvalidUser)
        {
            Fabric.EventManager.Instance.PostEvent(AudioFabricEvent.StringEvents[131], Fabric.EventAction.PlaySound, null, _view.gameObject);
            _view.BroadcastDownGenericMessage(new GenericComponentMessage(MessageType.Show, string.Empty, ObfuscatedStrings.GetString(1517037916)));
            _view.BroadcastDownGenericMessage(new GenericComponentMessage(MessageType.SetData, ObfuscatedStrings.GetString(1517037916), string.Empty, _bindablePropertyString));
        }
    }
}
