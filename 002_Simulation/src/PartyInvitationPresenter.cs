/*
 * Runs the party invitation dialog. HandleMessage chooses by the message's exact runtime type:
 * accept and decline buttons, an opened-request event that fills and shows the dialog, and a
 * Placeholder that hides it; other types are ignored. Accept and decline, whether from buttons or
 * from ProcessShortCut, reach the view as a ToggleFlag of true or false. SetDialogView must run
 * before any message or shortcut, because every path uses dialogView, and it leaves the dialog
 * hidden.
 */
using Mothership;
using Svelto.IoC;
using System;
using UnityEngine;

internal sealed class PartyInvitationPresenter : IInjectionListener
{
    /// <summary>
    /// The preset avatar map is fetched once after injection and used by ShowInvitation when
    /// avatarInfo is not enabled.
    /// </summary>
    void IInjectionListener.OnDependenciesInjected()
    {
        presetAvatarMap = AvatarProvider.icp();
    }

    [Inject]
    internal AvatarMapProvider AvatarProvider
    {
        private get
        {
            return avatarMapProvider;
        }

        set
        {
            avatarMapProvider = value;
        }
    }

    [Inject]
    internal ShortCutService ShortCutModeSource
    {
        private get
        {
            return shortCutService;
        }

        set
        {
            shortCutService = value;
        }
    }

    [Inject]
    internal AvatarImageLoader AvatarLoader
    {
        private get
        {
            return avatarImageLoader;
        }

        set
        {
            avatarImageLoader = value;
        }
    }

    internal void HandleMessage(object message)
    {
        // Matching uses GetType equality, so subclasses of these types fall through, and a null
        // message throws NullReferenceException.
        if (message.GetType() == typeof(ButtonType))
        {
            ButtonType buttonType = (ButtonType)message;
            if (buttonType == ButtonType.AcceptPlatoonInvite)
            {
                AcceptInvite();
            }

            if (buttonType == ButtonType.DeclinePlatoonInvite)
            {
                DeclineInvite();
            }
        }
        else if (message.GetType() == typeof(PartyRequestOpenedEvent))
        {
            PartyRequestOpenedEvent requestEvent = (PartyRequestOpenedEvent)message;
            ShowInvitation(requestEvent.aaqi, requestEvent.aaqj);
        }
        else
        {
            if (message.GetType() != typeof(Placeholder))
            {
                return;
            }

            HideDialog();
        }
    }

    internal void SetDialogView(PartyInvitationDialogView view)
    {
        dialogView = view;
        HideDialog();
    }

    internal void ProcessShortCut()
    {
        // Shortcut keys are read only in the three listed modes. Accept is tested first, so if
        // both buttons go down in the same frame only AcceptInvite runs.
        if (ShortCutModeSource.GetShortCutMode() != ShortCutMode.AllShortCuts && ShortCutModeSource.GetShortCutMode() != ShortCutMode.OnlyGUINoSwitching && ShortCutModeSource.GetShortCutMode() != ShortCutMode.BuildShortCuts)
        {
            return;
        }

        if (InputSystem.GetInstance().GetButtonDown(ObfuscatedStrings.GetString(1517071382)))
        {
            AcceptInvite();
        }
        else
        {
            if (!InputSystem.GetInstance().GetButtonDown(ObfuscatedStrings.GetString(1517072380)))
            {
                return;
            }

            DeclineInvite();
        }
    }

    internal void AcceptInvite()
    {
        dialogView.DispatchMessage(new ToggleFlag(true));
    }

    internal void DeclineInvite()
    {
        dialogView.DispatchMessage(new ToggleFlag(false));
    }

    /// <summary>
    /// When avatarInfo is enabled, an avatar is loaded by inviter name, with the same view method
    /// passed for both texture callbacks. Otherwise a preset texture is chosen by
    /// avatarInfo.Priority.
    /// </summary>
    private void ShowInvitation(string inviterName, FeatureToggle avatarInfo)
    {
        if (avatarInfo.Enabled)
        {
            AvatarLoader.LoadAvatar(inviterName, new Action<Texture2D>(dialogView.SetInviterAvatar), new Action<Texture2D>(dialogView.SetInviterAvatar), false);
        }
        else
        {
            dialogView.SetInviterAvatar(presetAvatarMap.GetAvatarTexture(avatarInfo.Priority));
        }

        dialogView.SetInviterName(inviterName);
        dialogView.gameObject.SetActive(true);
    }

    private void HideDialog()
    {
        dialogView.gameObject.SetActive(false);
    }

    private PartyInvitationDialogView dialogView;

    private PresetAvatarMap presetAvatarMap;

    private AvatarMapProvider avatarMapProvider;

    private ShortCutService shortCutService;

    private AvatarImageLoader avatarImageLoader;
}
