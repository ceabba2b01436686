/*
 * Runs Steam sign-in through RoboAuthService: LoginWithSteam looks up the Steam user, then either
 * validates the existing account or opens the display-name dialog to register. While that dialog
 * is open, each CheckPlayerNameAvailablity call restarts a delayed task, so only the latest name
 * is sent, and the reply recolours the dialog message. LinkWithSteam offers to tie an existing
 * account to Steam. That offer can be silenced through PlayerPrefs and needs a second confirmation
 * when a Steam account already exists. Every outcome is reported back through LoginScript.
 */
using Steamworks;
using Svelto.Tasks;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Utility;

/// Handles SteamLogin for the Login Scene.
internal class SteamLogin : MonoBehaviour
{
    #region Constants

    private const string PLAYER_NAME_AVAILABLE = "strNameAvailable";
    private const string PLAYER_NAME_UNAVAILABLE = "strDisplayNameInUse";
    private readonly Color32 PLAYER_NAME_AVAILABLE_COLOR = new Color32(58, 184, 116, 255);
    private readonly Color32 PLAYER_NAME_UNAVAILABLE_COLOR = new Color32(219, 0, 0, 255);

    /// <summary>
    /// Seconds to wait after the last availability call before the name is sent to the server.
    /// </summary>
    private const float AvailabilityTypingDelay = 0.5f;
    /// <summary>
    /// PlayerPrefs key; while it exists, PromptForSteamLink skips both dialogs and calls onSuccess
    /// directly.
    /// </summary>
    private const string DontAskSteamLink = "DontAskSteamLink";

    #endregion
    #region Variables (Public)

    public Login.Login LoginScript;
    /// Panel that shows when logging in.
    public UIPanel SteamLoginPanel;
    /// Panel that prompts user for DisplayName.
    public InputDialog DisplayNameDialog;
    /// Panel that prompts user to if they would like to link their account.
    public InputDialog PromptDialog;
    /// Panel that asks user to confirm if they would like to link their account.
    public InputDialog ConfirmationDialog;

    #endregion
    #region Variables (Private)
    /// Task for auto checking DisplayName availability
    private ITaskRoutine _playerNameAvailabilityTask;

    #endregion
    #region Custom Methods

    /// Requests user for a DisplayName for our game.
    public void RegisterSteamPlayer(Dictionary<string, object> response, bool available)
    {
        // Hides the loading screen so the dialog can be seen; it is shown again once a name is
        // accepted.
        LoginScript.ShowLoadingScreen(false);

        DisplayNameDialog.Open(new CallbackHolder
        {
            // Accept Action
            Accept = inputValue =>
            {
                DisplayNameDialog.Close();

                LoginScript.ShowLoadingScreen(true);

                // Registration sends the dialog's current text rather than the inputValue passed
                // to Accept.
                RoboAuthService.RegisterSteamUser(
                    // Registration String
                    DisplayNameDialog.Input.value,
                    // Success Action
                    success: assetbundleservers => { LoginScript.OnSteamLoginSuccess(assetbundleservers); },
                    // Error Action (Full Debug Exception)
                    validationError: errorMessage => { LoginScript.OnLoginError(new Exception(errorMessage)); },
                    // Error Action (Log Exception)
                    wsError: ex => LoginScript.OnLoginError(ex)
                );
            },
            // Cancel Action
            Cancel = () => { DisplayNameDialog.Close(); }
        });

        // Prefills the dialog with the name from the not-found response and shows the availability
        // flag that came with it. The response must contain Pilot_ProfileName, because the indexer
        // throws on a missing key.
        DisplayNameDialog.Input.value = response["Pilot_ProfileName"] as string;
        UpdatePlayerNameAvailabilityMessage(available);
    }

    /// Calls the SteamLoginRequest. It expects a callback to the
    /// RequestCallback upon success, or else it will invoke ErrorCallback.
    public void LoginWithSteam()
    {
        // All Steam work waits inside the callback handed to PreAuthentication.
        LoginScript.PreAuthentication(() =>
        {
            LoginScript.loadingScreen.text = StringTableBase<StringTable>.Instance.GetString(ObfuscatedStrings.GetString(1517091828));
            LoginScript.ShowLoadingScreen(show: true);

            // A found user goes on to CompleteSteamLogin, and an unknown user goes to
            // RegisterSteamPlayer with the response and its name-availability flag.
            RoboAuthService.FindSteamUser(
                    // Found Steam User Success Action
                    CompleteSteamLogin,
                    // Account Not Found Action
                    RegisterSteamPlayer,
                    // Error Action
                    wsFailure: ex => LoginScript.OnLoginError(ex)
                );
        });
    }

    /// After user is found, validate them with Steam's Ticket System.
    private void CompleteSteamLogin(Dictionary<string, object> response)
    {
        // A user who was found still has to pass validation, and both the validation path and the
        // registration path end in OnSteamLoginSuccess.
        RoboAuthService.ValidateSteamUser(
                // Success Action
                success: assetbundleservers => { LoginScript.OnSteamLoginSuccess(assetbundleservers); },
                // Steam Validation Failed Action
                fail: () => LoginScript.OnLoginError(new Exception("Steam Validation Failed. You're Steam Account is likely already connected to another Robo Account.")),
                // Error Action
                wsFailure: ex => { LoginScript.OnLoginError(ex); }
            );
    }

    /// Checks DisplayName's availibility for Steam Login.
    public void CheckPlayerNameAvailablity()
    {
        // Stopping the pending task before starting a new one restarts the 0.5 s delay on each
        // call. For example, calls at 0, 0.3 and 0.6 s produce a single request, at about 1.1 s.
        if (_playerNameAvailabilityTask != null)
        {
            _playerNameAvailabilityTask.Stop();
        }

        _playerNameAvailabilityTask = TaskRunner.Instance.AllocateNewTaskRoutine().SetEnumeratorProvider(UpdatePlayerNameAvailable);
        _playerNameAvailabilityTask.Start();
    }

    /// Delays the Player name availability check by x seconds to prevent spamming the server.
    /// This lets the user finish typing first.
    private IEnumerator UpdatePlayerNameAvailable()
    {
        // wait 0.5f seconds for the user to declare their name
        yield return new WaitForSecondsEnumerator(AvailabilityTypingDelay);

        // The text is read after the delay, so it holds whatever the user had typed by then.
        var displayName = DisplayNameDialog.Input.value;

        // The reply is checked against the field's current text; if the text changed while the
        // request was out, the stale result hides the message instead of showing it.
        RoboAuthService.IsPlayerNameAvailable(displayName, (name, available) =>
        {
            // Make sure this callback is going to the correct player name check.
            if (name == DisplayNameDialog.Input.value)
            {
                // update the widget color and text for success 
                UpdatePlayerNameAvailabilityMessage(available);
            }
            else
            {
                // if we leave the name field before the request completes, we want to disable it.
                DisplayNameDialog.Message.UpdateVisibility(false, false);
            }
        },
        () =>
        {
            // Handle Error
            Utility.Console.Log("PLAYER_NAME_UNAVAILABLE");
        });
    }

    /// Links a Steam account with an existing RoboAuth account.
    public void LinkWithSteam(string username, string password, Action onSuccess, Action<Exception> onError)
    {
        RoboAuthService.FindSteamUser(response =>
        {
            // Only a found response is expected to carry this flag, and it decides whether linking
            // needs the extra confirmation.
            var steamAccountExists = (bool)response["steamAccountExists"];

            // If the user already has a Steam account, as well as a RoboAuth account,
            // warn them about linking their accounts.
            if (steamAccountExists)
            {
                PromptForSteamLink(username, password, steamAccountExists, onSuccess, onError);
            }
            else
            {
                // A found response without an existing Steam account finishes without any dialog.
                onSuccess.Invoke();
            }
        },
        // Register Steam Account
        (response, available) =>
        {
            // An unknown Steam user is offered linking straight away, without the confirmation
            // step.
            PromptForSteamLink(username, password, false, onSuccess, onError);
        },
        onError);
    }

    private void PromptForSteamLink(string username, string password, bool steamAccountExists, Action onSuccess, Action<Exception> onError)
    {
        // Once the key is stored, linking is skipped and login goes on through onSuccess.
        if (!PlayerPrefs.HasKey(DontAskSteamLink))
        {
            LoginScript.ShowLoadingScreen(false);

            PromptDialog.Open(new CallbackHolder
            {
                Accept = inputValue =>
                {
                    PromptDialog.Close();
                    // When a Steam account already exists, accepting goes through
                    // ConfirmSteamLink; otherwise the link is made immediately.
                    if (steamAccountExists)
                    {
                        ConfirmSteamLink(username, password, onSuccess, onError);
                    }
                    else
                    {
                        LoginScript.ShowLoadingScreen(true);
                        PerformLinkToSteam(username, password, onSuccess, onError);
                    }
                },
                Cancel = () =>
                {
                    PromptDialog.Close();
                    // Declining with the toggle checked stores the key so that later calls skip
                    // the prompt, and declining always lets login continue unlinked through
                    // onSuccess.
                    if (PromptDialog.Toggle.value)
                    {
                        PlayerPrefs.SetInt(DontAskSteamLink, 1);
                        PlayerPrefs.Save();
                    }
                    LoginScript.ShowLoadingScreen(true);
                    onSuccess.Invoke();
                }
            });
        }
        else
        {
            onSuccess.Invoke();
        }
    }

    /// Ask for confirmation to link the accounts (including possible account deletion.)
    private void ConfirmSteamLink(string username, string password, Action onSuccess, Action<Exception> onError)
    {
        // Cancelling this dialog closes it and lets login continue unlinked through onSuccess.
        ConfirmationDialog.Open(new CallbackHolder
        {
            Accept = inputValue =>
            {
                LoginScript.ShowLoadingScreen(true);
                ConfirmationDialog.Close();
                PerformLinkToSteam(username, password, onSuccess, onError);
            },
            Cancel = () =>
            {
                ConfirmationDialog.Close();
                LoginScript.ShowLoadingScreen(true);
                onSuccess.Invoke();
            }
        });
    }

    /// Links the Steam Account with our game's Account.
    private void PerformLinkToSteam(string username, string password, Action onSuccess, Action<Exception> onError)
    {
        RoboAuthService.LinkToSteam(username, password,
            () =>
            {
                // A linked login turns RememberMe off before the success callback runs.
                LoginScript.RememberMe = false;
                onSuccess();
            }
            , onError
        );
    }

    /// <summary>
    /// Convert the availablity status into a visual cue.
    /// Steps:
    /// * Determines Steam username availability.
    /// * Changes to UI color in either: GREEN if available, RED if unavailable.
    /// * Updates message
    /// </summary>
    public void UpdatePlayerNameAvailabilityMessage(bool available)
    {
        if (available)
        {
            // The label colour and its effect colour are set together, so the text and its outline
            // or shadow match.
            DisplayNameDialog.Message.color = PLAYER_NAME_AVAILABLE_COLOR;
            DisplayNameDialog.Message.effectColor = PLAYER_NAME_AVAILABLE_COLOR;
            DisplayNameDialog.Message.text = StringTableBase<StringTable>.Instance.GetString(ObfuscatedStrings.GetString(1517152013));
        }
        else
        {
            DisplayNameDialog.Message.color = PLAYER_NAME_UNAVAILABLE_COLOR;
            DisplayNameDialog.Message.effectColor = PLAYER_NAME_UNAVAILABLE_COLOR;
            DisplayNameDialog.Message.text = StringTableBase<StringTable>.Instance.GetString(ObfuscatedStrings.GetString(1517151988));
        }

        // The message is reactivated on every update because a stale availability reply may have
        // hidden it.
        DisplayNameDialog.Message.gameObject.SetActive(true);
    }

    #endregion
    /// Toggles visibility of Login Panel (activates/deactivates also)
    public void Show(bool show)
    {
        // The null check lets this component work when no panel is assigned.
        if (SteamLoginPanel != null)
        {
            SteamLoginPanel.enabled = show;
            SteamLoginPanel.gameObject.SetActive(show);
        }
    }

    /// Swaps to new AccountLogin Panel (hides this panel)
    public void SwapToUsernameAndPasswordLogin()
    {
        // Hides the Steam panel first, then hands control to LoginScript's own login panel.
        Show(false);
        LoginScript.Show(true);
    }
}
