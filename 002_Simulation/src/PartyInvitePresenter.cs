/*
 * Presents the invite-player-to-party dialog. GUI and service messages arrive through OnMessage,
 * which tracks the typed player name and dispatches it as a TextHolder2 request through a
 * BubbleSignal built on the view's transform. A non-default OptionalText reply shows its text as
 * an error, while a default reply, a PartyRequestOpenedEvent or an EmptyPlaceholder2 closes the
 * dialog. Showing the dialog blocks keyboard shortcuts and hiding it restores the earlier mode.
 * Initialize must run first, since every path uses the view and the signals it creates.
 */
using Mothership.GUI.Party;
using Robocraft.GUI;
using Svelto.SignalChain;
using UnityEngine;

internal sealed class PartyInvitePresenter
{
    private string mPlayername;
    private ShortCutMode previousShortCutMode;
    private InvitePlayerToPartyGuiView mGuiView;
    private BubbleSignal<PartyGUIView> mDynamicLinkSignal;
    private SignalChain mViewControllerSignalChain;
    private GenericComponentMessage mGenericComponentMessage;
    private bool submittedPlayer;
    /// <summary>
    /// One request object is reused for every submission; submit overwrites its value each time.
    /// </summary>
    private TextHolder2 mPlayerPartyActionRequest = new TextHolder2();

    [Svelto.IoC.Inject]
    internal ServiceContainer Container { private get; set; }

    [Svelto.IoC.Inject]
    internal ShortCutService KeyboardController { private get; set; }

    [Svelto.IoC.Inject]
    internal LoadingIndicator Loading { private get; set; }

    public void Initialize(InvitePlayerToPartyGuiView view)
    {
        mGuiView = view;
        // The chain carries the focus and unfocus messages that ShowView and HideView broadcast.
        mViewControllerSignalChain = new SignalChain(((Component)view).transform);

        mDynamicLinkSignal = new BubbleSignal<PartyGUIView>(((Component)mGuiView).transform);
        // Created once and reused; ShowView and HideView only switch its Message between SetFocus
        // and SetUnfocus.
        mGenericComponentMessage = new GenericComponentMessage(MessageType.SetFocus, string.Empty, string.Empty);
    }

    public void OnMessage(object data)
    {
        if (data is GenericComponentMessage)
        {
            GenericComponentMessage message = data as GenericComponentMessage;

            switch (message.Message)
            {
                case MessageType.ButtonClicked:
                    // The button path submits without consulting submittedPlayer, whereas the
                    // text-submitted path below does check it.
                    if (message.Originator == ObfuscatedStrings.GetString(1517038367))
                    {
                        submit();
                    }
                    break;
                case MessageType.TextEntryChanged:
                    if (message.Originator == ObfuscatedStrings.GetString(1517030448))
                    {
                        mPlayername = message.Data.UnpackData<string>();
                    }
                    break;
                case MessageType.TextEntrySubmitted:
                    if (message.Originator == ObfuscatedStrings.GetString(1517030448) && !submittedPlayer)
                    {
                        submit();
                    }
                    break;
            }
        }
        else if (data is WidgetHolder)
        {
            WidgetHolder holder = data as WidgetHolder;
            ShowView(holder);
        }
        else if (data is OptionalText)
        {
            OptionalText response = data as OptionalText;
            // Any reply clears the pending flag, so the name can be submitted again.
            submittedPlayer = false;
            if (!response.IsDefault())
            {
                showErrorMsg(response.GetValue());
            }
            else
            {
                HideView();
            }
        }
        else if (data is PartyRequestOpenedEvent || data is EmptyPlaceholder2)
        {
            HideView();
        }
    }

    private void HideView()
    {
        // Guarded by activeSelf, so hiding an already hidden view neither broadcasts again nor
        // restores a stale shortcut mode.
        if (((Component)mGuiView).gameObject.activeSelf)
        {
            mGenericComponentMessage.Message = MessageType.SetUnfocus;
            mViewControllerSignalChain.DeepBroadcast(mGenericComponentMessage);
            mGuiView.Hide();
            KeyboardController.SetShortCutMode(previousShortCutMode);
        }
    }

    private void ShowView(WidgetHolder holder)
    {
        // Saved before keyboard input is blocked, so HideView can put the earlier mode back.
        previousShortCutMode = KeyboardController.GetShortCutMode();
        KeyboardController.SetShortCutMode(ShortCutMode.NoKeyboardInputAllowed);

        mGuiView.ShowNoErrorMsg();
        mGuiView.Show(holder.widget);

        mGenericComponentMessage.Message = MessageType.SetFocus;
        mViewControllerSignalChain.DeepBroadcast(mGenericComponentMessage);
    }

    public void UpdateClickOutside()
    {
        bool clickedOutside = InputSystem.GetInstance().GetButtonDown(ObfuscatedStrings.GetString(1517081059));
        if (!clickedOutside
            && Input.GetMouseButtonDown(0))
        {
            GameObject currentHoverObject = UICamera.hoveredObject;

            // A click counts as outside when nothing is hovered or the hovered object is not under
            // the view's parent transform.
            if (currentHoverObject == null || (SocialInviteValidator.IsDescendantOf(((Component)mGuiView).transform.parent, currentHoverObject.transform) == false))
            {
                clickedOutside = true;
            }
        }

        if (clickedOutside)
        {
            HideView();
        }
    }

    private void submit()
    {
        submittedPlayer = true;
        mPlayerPartyActionRequest.SetValue(mPlayername);
        mDynamicLinkSignal.TargetedDispatch(mPlayerPartyActionRequest);
    }

    private void showErrorMsg(string msg)
    {
        mGuiView.DisplayErrorMsg(msg);
    }
}
