/*
 * Opens a server-supplied web page in the Steam overlay, with a loading screen shown while the
 * request runs. Open registers an overlay-activated callback the first time it runs, shows the
 * loading screen, marks the popup open and starts an async request. The request carries the user's
 * name and build number, the given address and, in Steam sessions, the Steam id. On success the
 * returned url goes to the overlay. When the overlay reports closed, the callback updates the
 * injected overlay state and runs close listeners. A failed request also runs them and shows an
 * error dialog. Close stops the request and hides the loading screen.
 */
using System;
using Fabric;
using Steamworks;
using Svelto.Factories;
using Svelto.Tasks;
using UnityEngine;

internal sealed class SteamOverlayService : ConfirmPopup
{
    /// <summary>
    /// Builds the loading screen once through the injected factory and reuses it; its text is
    /// reloaded from the string table on every show.
    /// </summary>
    private void ShowLoadingScreen()
    {
        if (this.loadingScreen == null)
        {
            this.loadingScreen = LoadingScreenFactory.Build(ObfuscatedStrings.GetString(1517078170));
        }
        GenericLoadingScreen genericLoadingScreen = this.loadingScreen.GetComponent<GenericLoadingScreen>();
        genericLoadingScreen.text = StringTableBase<StringTable>.Instance.GetString(ObfuscatedStrings.GetString(1517048097));
        this.loadingScreen.gameObject.SetActive(true);
    }

    private void HideLoadingScreen()
    {
        // loadingScreen is only created by ShowLoadingScreen, so this needs a prior Open.
        this.loadingScreen.gameObject.SetActive(false);
    }

    /// <summary>
    /// Empty delegate, so onClosed can be invoked without a null check.
    /// </summary>
    private Action onClosed = delegate()
    {
    };

    public void AddCloseListener(Action listener)
    {
        this.onClosed += listener;
    }

    public void RemoveCloseListener(Action listener)
    {
        this.onClosed -= listener;
    }

    void ConfirmPopup.Open(string address)
    {
        // Created only once, so repeated Open calls do not register extra overlay callbacks.
        if (this.overlayCallback == null)
        {
            this.overlayCallback = Callback<GameOverlayActivated_t>.Create(delegate (GameOverlayActivated_t overlay)
            {
                Utility.Console.Log(ObfuscatedStrings.GetString(1517048048) + overlay.m_bActive);
                // A zero m_bActive means the overlay was closed; activation is only logged.
                if (overlay.m_bActive == 0)
                {
                    this.OverlayState.wpa(false);
                    this.onClosed();
                }
            });
        }
        this.ShowLoadingScreen();
        this.isOpen = true;
        bool flag = IAuthenticationState.GetInstance().IsSteamSession();
        // Non-Steam sessions send 0 as the Steam id.
        this.requestRoutine = new ServerRequestService().RequestAsync(Authentication.User.Instance().Username, flag, (!flag) ? 0UL : SteamUser.GetSteamID().m_SteamID, Authentication.User.Instance().UserBuildNo, address, delegate(string name, string url)
        {
            SteamFriends.ActivateGameOverlayToWebPage(url);
        }, delegate(Exception exception)
        {
            // Close listeners run before the error dialog is shown.
            this.onClosed();
            string content;
            // The exception message is used as a string table key, with a fixed key when the
            // message is empty.
            if (exception.Message != string.Empty)
            {
                content = exception.Message;
            }
            else
            {
                content = ObfuscatedStrings.GetString(1517048179);
            }
            string error = content;
            ErrorReporter2.ShowError(new ErrorDialogData(StringTableBase<StringTable>.Instance.GetString(ObfuscatedStrings.GetString(1517048146)), StringTableBase<StringTable>.Instance.GetString(error)), exception.StackTrace, true);
        });
    }

    void ConfirmPopup.Close()
    {
        this.isOpen = false;
        // requestRoutine is set only by Open, so Close needs a prior Open.
        this.requestRoutine.Stop();
        this.HideLoadingScreen();
    }

    bool ConfirmPopup.IsOpen()
    {
        // Only Open and Close change this flag; the overlay closing or a request failure leaves it
        // set.
        return this.isOpen;
    }

    private Callback<GameOverlayActivated_t> overlayCallback;

    private bool isOpen;

    private GameObject loadingScreen;

    private ITaskRoutine requestRoutine;

    private bnh overlayState;

    private IGameObjectFactory loadingScreenFactory;

    [Svelto.IoC.Inject]
    public bnh OverlayState
    {
        private get
        {
            return this.overlayState;
        }

        set
        {
            this.overlayState = value;
        }
    }

    [Svelto.IoC.Inject]
    public IGameObjectFactory LoadingScreenFactory
    {
        private get
        {
            return this.loadingScreenFactory;
        }

        set
        {
            this.loadingScreenFactory = value;
        }
    }
}
