/*
 * Builds and handles a context popup for a friend. OpenFriendMenu places the popup at the touch
 * point, shows a loading screen and chains two service requests, the pending invite and then the
 * roster. Their results decide which items the menu holds before it is shown. Item clicks arrive
 * as generic messages keyed by originator. One item sends the friend's name through the bubble
 * signal; the other goes through a confirm dialog before InviteFriend runs. The fields
 * selectedFriend and pendingAction carry state from opening the menu, through the dialog, to the
 * confirmation.
 */
using System.Collections.Generic;
using Mothership;
using Robocraft.GUI;
using Svelto.IoC;
using Svelto.ServiceLayer;
using Svelto.SignalChain;
using UnityEngine;

internal sealed class FriendActionsPresenter : PopupMenuBase
{
    [Inject]
    internal ServiceContainer RequestFactory
    {
        private get
        {
            return this.requestFactory;
        }
        set
        {
            this.requestFactory = value;
        }
    }

    [Inject]
    internal LoadingIndicator UiState
    {
        private get
        {
            return this.uiState;
        }
        set
        {
            this.uiState = value;
        }
    }

    [Inject]
    internal CommandBuilder ViewFactory
    {
        private get
        {
            return this.viewFactory;
        }
        set
        {
            this.viewFactory = value;
        }
    }

    [Inject]
    internal SocialEventDispatcher SocialService
    {
        private get
        {
            return this.socialService;
        }
        set
        {
            this.socialService = value;
        }
    }

    [Inject]
    internal ShortCutService ScreenRouter
    {
        private get
        {
            return this.screenRouter;
        }
        set
        {
            this.screenRouter = value;
        }
    }

    internal void OpenFriendMenu(Friend friend)
    {
        // Touch coordinates are in pixels. Dividing by the screen size and clamping gives a
        // viewport point in the range 0 to 1: a touch at (960, 270) on a 1920x1080 screen becomes
        // (0.5, 0.25) before it is converted to UI world space.
        Vector3 pos = UICamera.currentCamera.ViewportToWorldPoint(new Vector3(Mathf.Clamp01(UICamera.currentTouch.pos.x / (float)Screen.width), Mathf.Clamp01(UICamera.currentTouch.pos.y / (float)Screen.height), 0f));
        this.SetMenuPosition(pos);
        this.selectedFriend = friend;
        // Items from a previous opening are cleared here. New items are added only when the
        // requests answer.
        this.ClearMenuItems();
        this.UiState.ShowLoadingScreen(ObfuscatedStrings.GetString(1517033824), false);
        ((IServiceRequestFactory)this.RequestFactory).Create<IGetPendingInviteRequest>().SetAnswer(new ServiceAnswer<NamedPosition>(new System.Action<NamedPosition>(this.OnPendingInviteLoaded), new System.Action<ServiceBehaviour>(this.OnRequestFailed))).Execute();
    }

    internal override void OnViewCreated(GenericPopupMenuView view)
    {
        // The signal is rooted at the view's transform. DispatchFriendName uses it later, so it
        // must exist before any menu message arrives.
        this.bubbleSignal = new BubbleSignal<IChainRoot>(view.transform);
        base.OnViewCreated(view);
    }

    private void OnRequestFailed(ServiceBehaviour behaviour)
    {
        // If either request fails, the menu still opens, holding only the item that leads to the
        // invite confirmation.
        this.UiState.HideLoadingScreen(ObfuscatedStrings.GetString(1517033824));
        this.AddMenuItem(StringTableBase<StringTable>.Instance.GetString(ObfuscatedStrings.GetString(1517036933)), ObfuscatedStrings.GetString(1517036915));
        base.ShowPopupMenu();
    }

    private void OnPendingInviteLoaded(NamedPosition result)
    {
        // A non-null result means an invite is already pending, and that later suppresses the
        // first menu item. The roster request is only sent after this answer.
        this.hasPendingInvite = result != null;
        ((IServiceRequestFactory)this.RequestFactory).Create<ClanInfoRequest4>().SetAnswer(new ServiceAnswer<SquadRoster>(delegate(SquadRoster roster)
        {
            this.UiState.HideLoadingScreen(ObfuscatedStrings.GetString(1517033824));
            // The first item uses the key that OnGenericMessage maps to index 0. It appears only
            // when no invite is pending, the friend is online, the screen is not the battle
            // countdown, and the roster is either empty or editable and missing the friend. For
            // example, an editable roster of 3 without the friend shows the item; the same roster
            // with the friend in it does not.
            if (!this.hasPendingInvite && this.selectedFriend.IsOnline && this.ScreenRouter.GetCurrentScreen() != GuiScreens.BattleCountdown && (roster.MemberCount() <= 0 || (!roster.HasMember(this.selectedFriend.Name) && roster.CanEdit())))
            {
                this.AddMenuItem(StringTableBase<StringTable>.Instance.GetString(ObfuscatedStrings.GetString(1517033801)), ObfuscatedStrings.GetString(1517033778));
            }
            // The item whose key maps to index 1 is always added.
            this.AddMenuItem(StringTableBase<StringTable>.Instance.GetString(ObfuscatedStrings.GetString(1517036933)), ObfuscatedStrings.GetString(1517036915));
            base.ShowPopupMenu();
        }, new System.Action<ServiceBehaviour>(this.OnRequestFailed))).Execute();
    }

    internal override void OnGenericMessage(GenericComponentMessage message)
    {
        string originator = message.Originator;
        if (originator != null)
        {
            Dictionary<string, int> dictionary;
            // The table from originator to index is built once, on the first message, and shared
            // by all instances. Null or unknown originators are ignored.
            if ((dictionary = FriendActionsPresenter.menuActionIndices) == null)
            {
                Dictionary<string, int> dictionary2 = (FriendActionsPresenter.menuActionIndices = new Dictionary<string, int>(4));
                dictionary2.Add(ObfuscatedStrings.GetString(1517033778), 0);
                dictionary2.Add(ObfuscatedStrings.GetString(1517036915), 1);
                dictionary2.Add(ObfuscatedStrings.GetString(1517033524), 2);
                dictionary2.Add(ObfuscatedStrings.GetString(1517033492), 3);
                dictionary = FriendActionsPresenter.menuActionIndices;
            }
            int num;
            if (dictionary.TryGetValue(originator, out num))
            {
                switch (num)
                {
                    case 0:
                        this.DispatchFriendName(this.selectedFriend);
                        this.popupView.Hide();
                        return;
                    // Index 1 only records the invite action and shows the confirm dialog. Nothing
                    // is sent until index 2 confirms it, and index 3 clears the recorded action.
                    case 1:
                        this.pendingAction = ObfuscatedStrings.GetString(1517036915);
                        this.ShowConfirmDialog();
                        return;
                    case 2:
                        this.HideConfirmDialog();
                        this.popupView.Hide();
                        this.ExecutePendingAction();
                        return;
                    case 3:
                        this.HideConfirmDialog();
                        this.popupView.Hide();
                        this.pendingAction = string.Empty;
                        return;
                    default:
                        return;
                }
            }
        }
    }

    private void ExecutePendingAction()
    {
        // Only the action recorded by index 1 maps to InviteFriend. The empty string left by a
        // cancel, or any other unmatched value, does nothing.
        string text = this.pendingAction;
        if (text != null)
        {
            Dictionary<string, int> dictionary;
            if ((dictionary = FriendActionsPresenter.pendingActionIndices) == null)
            {
                Dictionary<string, int> dictionary2 = (FriendActionsPresenter.pendingActionIndices = new Dictionary<string, int>(1));
                dictionary2.Add(ObfuscatedStrings.GetString(1517036915), 0);
                dictionary = FriendActionsPresenter.pendingActionIndices;
            }
            int num;
            if (dictionary.TryGetValue(text, out num))
            {
                if (num == 0)
                {
                    this.InviteFriend(this.selectedFriend);
                    return;
                }
            }
        }
    }

    private void ShowConfirmDialog()
    {
        this.popupView.DispatchGenericMessage(new GenericComponentMessage(MessageType.Show, ObfuscatedStrings.GetString(1517034491), ObfuscatedStrings.GetString(1517034467)));
    }

    private void HideConfirmDialog()
    {
        this.popupView.DispatchGenericMessage(new GenericComponentMessage(MessageType.Hide, ObfuscatedStrings.GetString(1517034491), ObfuscatedStrings.GetString(1517034467)));
    }

    public void InviteFriend(Friend friend)
    {
        this.UiState.ShowLoadingScreen(ObfuscatedStrings.GetString(1517030426), false);
        // The lookup is made by the friend's name. On success it hides the loading screen shown
        // under this key and sends a Refresh SocialMessage carrying the returned friends to social
        // listeners.
        IServiceRequest serviceRequest = ((IServiceRequestFactory)this.RequestFactory).Create<FriendLookupRequest, string>(friend.Name).SetAnswer(new ServiceAnswer<IList<Friend>>(delegate(IList<Friend> friends)
        {
            this.UiState.HideLoadingScreen(ObfuscatedStrings.GetString(1517030426));
            this.SocialService.Dispatch(new SocialMessage(SocialMessageType.Refresh, string.Empty, friends));
        }, new System.Action<ServiceBehaviour>(this.OnInviteFailed)));
        serviceRequest.Execute();
        // Telemetry is logged once Execute returns, whatever the request's outcome.
        Telemetry.LogTimedAltEvent();
    }

    private void DispatchFriendName(Friend friend)
    {
        this.bubbleSignal.TargetedDispatch<TextHolder>(new TextHolder(friend.Name));
    }

    private void OnInviteFailed(ServiceBehaviour behaviour)
    {
        // The unexpected-error code gets a no-op alternative behaviour with a localized message,
        // and the behaviour itself is shown. Every other code opens an error dialog with a
        // localized title and the enum name as its text.
        SocialErrorCode errorCode = (SocialErrorCode)behaviour.errorCode;
        if (errorCode == SocialErrorCode.STR_SOCIAL_REASON_UNEXPECTED_ERROR)
        {
            behaviour.SetAlternativeBehaviour(delegate
            {
            }, StringTableBase<StringTable>.Instance.GetString(ObfuscatedStrings.GetString(1517074627)));
            ErrorReporter2.ShowError(behaviour);
            return;
        }
        ErrorReporter2.ShowError(new ErrorDialogData(StringTableBase<StringTable>.Instance.GetString(ObfuscatedStrings.GetString(1517036215)), errorCode.ToString()), null, true);
    }

    private bool hasPendingInvite;

    private Friend selectedFriend;

    private string pendingAction;

    private BubbleSignal<IChainRoot> bubbleSignal;

    private ServiceContainer requestFactory;

    private LoadingIndicator uiState;

    private CommandBuilder viewFactory;

    private SocialEventDispatcher socialService;

    private ShortCutService screenRouter;

    private static Dictionary<string, int> menuActionIndices;

    private static Dictionary<string, int> pendingActionIndices;
}
