using Mothership;

using Robocraft.GUI;

using Svelto.IoC;
using Svelto.ServiceLayer;
using Svelto.SignalChain;

using UnityEngine;

internal sealed class ClanMemberContextMenu : PopupMenuControllerBase
{
    ClanRole _memberRole;

    MemberMenuMode _menuMode;

    BubbleSignal<ClanScreenMessage> _bubbleSignal;

    string _memberName = string.Empty;

    string _pendingAction = string.Empty;

    static string PromoteButton { get { return ObfuscatedStrings.GetString(1517033719); } }
    static string DemoteButton { get { return ObfuscatedStrings.GetString(1517033658); } }
    static string RemoveButton { get { return ObfuscatedStrings.GetString(1517033602); } }
    static string LeaveButton { get { return ObfuscatedStrings.GetString(1517033546); } }
    static string ConfirmButton { get { return ObfuscatedStrings.GetString(1517033524); } }
    static string CancelButton { get { return ObfuscatedStrings.GetString(1517033492); } }
    static string InviteButton { get { return ObfuscatedStrings.GetString(1517033778); } }
    static string CheckLoadingKey { get { return ObfuscatedStrings.GetString(1517033824); } }
    static string ActionLoadingKey { get { return ObfuscatedStrings.GetString(1517030655); } }

    [Inject]
    internal ServiceContainer RequestFactory { private get; set; }

    [Inject]
    internal LoadingIndicator LoadingIndicator { private get; set; }

    [Inject]
    internal ClanScreenPresenter SocialDispatcher { private get; set; }

    [Inject]
    internal ShortCutService ScreenManager { private get; set; }

    public void ShowMenu(string memberName, ClanRole viewerRole, ClanRole memberRole, bool isSelf, bool requiresCheck)
    {
        Vector3 position = UICamera.currentCamera.ViewportToWorldPoint(new Vector3(Mathf.Clamp01(UICamera.currentTouch.pos.x / Screen.width), Mathf.Clamp01(UICamera.currentTouch.pos.y / Screen.height), 0f));
        SetMenuPosition(position);

        _memberName = memberName;
        _memberRole = memberRole;

        ClearMenuItems();

        _menuMode = MemberMenuMode.None;

        if (viewerRole == ClanRole.Leader)
        {
            if (isSelf)
                _menuMode = MemberMenuMode.LeaderSelf;
            else if (memberRole == ClanRole.Leader)
                _menuMode = MemberMenuMode.LeaderToLeader;
            else if (memberRole == ClanRole.Member)
                _menuMode = MemberMenuMode.LeaderToMember;
            else if (memberRole == ClanRole.Officer)
                _menuMode = MemberMenuMode.LeaderToOfficer;
        }
        else if (viewerRole == ClanRole.Officer)
        {
            if (isSelf)
                _menuMode = MemberMenuMode.OfficerSelf;
            else if (memberRole == ClanRole.Officer)
                _menuMode = MemberMenuMode.OfficerToOfficer;
            else if (memberRole == ClanRole.Member)
                _menuMode = MemberMenuMode.OfficerToMember;
            else if (memberRole == ClanRole.Leader)
                _menuMode = MemberMenuMode.OfficerToLeader;
        }
        else
        {
            _menuMode = MemberMenuMode.None;
        }

        if (requiresCheck && !memberName.Equals(Authentication.User.Instance().Username))
        {
            LoadingIndicator.ShowLoadingScreen(CheckLoadingKey, false);

            ((IServiceRequestFactory)RequestFactory).Create<ClanInfoRequest4>()
                .SetAnswer(new ServiceAnswer<SquadRoster>(roster => OnCheckResult(roster, requiresCheck, memberName), OnCheckFailed))
                .Execute();
        }
        else
        {
            RebuildActionButtons(false);
        }
    }

    void OnCheckFailed(ServiceBehaviour behaviour)
    {
        LoadingIndicator.HideLoadingScreen(CheckLoadingKey);
        RebuildActionButtons(false);
    }

    void OnCheckResult(SquadRoster roster, bool requiresCheck, string memberName)
    {
        if (requiresCheck && (roster.MemberCount() <= 0 || !roster.HasMember(memberName) && roster.CanEdit()))
        {
            ((IServiceRequestFactory)RequestFactory).Create<IGetPendingInviteRequest>()
                .SetAnswer(new ServiceAnswer<NamedPosition>(OnPendingInviteLoaded, OnCheckFailed))
                .Execute();
            return;
        }

        LoadingIndicator.HideLoadingScreen(CheckLoadingKey);
        RebuildActionButtons(false);
    }

    void OnPendingInviteLoaded(NamedPosition pendingInvite)
    {
        LoadingIndicator.HideLoadingScreen(CheckLoadingKey);

        if (pendingInvite == null && ScreenManager.GetCurrentScreen() != GuiScreens.BattleCountdown)
            RebuildActionButtons(true);
        else
            RebuildActionButtons(false);
    }

    public void RebuildActionButtons(bool canInvite)
    {
        if (canInvite)
            AddOption(1517033801, InviteButton);

        switch (_menuMode)
        {
            case MemberMenuMode.LeaderToOfficer:
                AddOption(1517033763, PromoteButton);
                AddOption(1517033701, DemoteButton);
                AddOption(1517033647, RemoveButton);
                ShowPopupMenu();
                break;
            case MemberMenuMode.LeaderToMember:
                AddOption(1517033589, PromoteButton);
                AddOption(1517033647, RemoveButton);
                ShowPopupMenu();
                break;
            case MemberMenuMode.LeaderSelf:
                AddOption(1517033647, LeaveButton);
                ShowPopupMenu();
                break;
            case MemberMenuMode.OfficerToMember:
                AddOption(1517033647, RemoveButton);
                ShowPopupMenu();
                break;
            case MemberMenuMode.OfficerSelf:
                AddOption(1517033647, LeaveButton);
                ShowPopupMenu();
                break;
            default:
                if (canInvite)
                    ShowPopupMenu();
                break;
        }
    }

    void AddOption(int textKeyId, string buttonName)
    {
        AddMenuItem(StringTableBase<StringTable>.Instance.GetString(ObfuscatedStrings.GetString(textKeyId)), buttonName);
    }

    internal override void OnGenericMessage(GenericComponentMessage message)
    {
        string originator = message.Originator;

        if (originator == null)
            return;

        if (originator == PromoteButton || originator == DemoteButton || originator == RemoveButton || originator == LeaveButton)
        {
            _pendingAction = originator;
            ShowConfirmation();
        }
        else if (originator == ConfirmButton)
        {
            HideConfirmation();
            popupView.Hide();
            ExecutePendingAction();
        }
        else if (originator == CancelButton)
        {
            HideConfirmation();
            popupView.Hide();
            _pendingAction = string.Empty;
        }
        else if (originator == InviteButton)
        {
            InviteMember(_memberName);
            popupView.Hide();
        }
    }

    void ExecutePendingAction()
    {
        string action = _pendingAction;

        if (action == PromoteButton)
            ChangeRole(GetNewRole(true));
        else if (action == DemoteButton)
            ChangeRole(GetNewRole(false));
        else if (action == RemoveButton)
            RemoveMember();
        else if (action == LeaveButton)
            LeaveClan();
    }

    void InviteMember(string memberName)
    {
        _bubbleSignal.TargetedDispatch<TextHolder>(new TextHolder(memberName));
    }

    void ShowConfirmation()
    {
        popupView.DispatchGenericMessage(new GenericComponentMessage(MessageType.Show, ObfuscatedStrings.GetString(1517034491), ObfuscatedStrings.GetString(1517034467)));
    }

    void HideConfirmation()
    {
        popupView.DispatchGenericMessage(new GenericComponentMessage(MessageType.Hide, ObfuscatedStrings.GetString(1517034491), ObfuscatedStrings.GetString(1517034467)));
    }

    ClanRole GetNewRole(bool promote)
    {
        ClanRole role = _memberRole;

        if (_memberRole == ClanRole.Member && promote)
            role = ClanRole.Officer;
        else if (_memberRole == ClanRole.Officer)
            role = promote ? ClanRole.Leader : ClanRole.Member;
        else if (_memberRole == ClanRole.Leader && !promote)
            role = ClanRole.Officer;

        return role;
    }

    void ChangeRole(ClanRole role)
    {
        LoadingIndicator.ShowLoadingScreen(ActionLoadingKey, false);

        IChangeClanMemberRankRequest request = ((IServiceRequestFactory)RequestFactory).Create<IChangeClanMemberRankRequest>();
        request.Inject(new ChangeClanMemberRankDependency(_memberName, role));
        request.SetAnswer(new ServiceAnswer<ClanMemberEntry[]>(members =>
        {
            LoadingIndicator.HideLoadingScreen(ActionLoadingKey);
            RefreshClanScreen();
        }, OnActionFailed)).Execute();
    }

    void RemoveMember()
    {
        LoadingIndicator.ShowLoadingScreen(ActionLoadingKey, false);

        IItemsRequest request = ((IServiceRequestFactory)RequestFactory).Create<IItemsRequest>();
        request.Inject(_memberName);
        request.SetAnswer(new ServiceAnswer<ClanMemberEntry[]>(members =>
        {
            LoadingIndicator.HideLoadingScreen(ActionLoadingKey);
            RefreshClanScreen();
        }, OnActionFailed)).Execute();
    }

    void LeaveClan()
    {
        LoadingIndicator.ShowLoadingScreen(ActionLoadingKey, false);

        IPlayerNameHolder request = ((IServiceRequestFactory)RequestFactory).Create<IPlayerNameHolder>();
        request.Inject(_memberName);
        request.SetAnswer(new ServiceAnswer(() =>
        {
            LoadingIndicator.HideLoadingScreen(ActionLoadingKey);
            RefreshClanScreen();
        }, OnActionFailed)).Execute();
    }

    void RefreshClanScreen()
    {
        SocialDispatcher.SendClanMessage(new SocialMessage(SocialMessageType.Refresh, string.Empty, null));
    }

    void OnActionFailed(ServiceBehaviour behaviour)
    {
        LoadingIndicator.HideLoadingScreen(ActionLoadingKey);

        ErrorDialogData errorData = new ErrorDialogData(behaviour.errorTitle, behaviour.errorBody, Localization.Get(ObfuscatedStrings.GetString(1517075777)));
        ErrorReporter2.ShowError(errorData, null, true);
    }

    internal override void OnViewCreated(GenericPopupMenuView view)
    {
        base.OnViewCreated(view);

        _bubbleSignal = new BubbleSignal<ClanScreenMessage>(view.transform);
    }
}
