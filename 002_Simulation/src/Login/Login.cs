namespace Login
{
    using System;
    using System.Collections.Generic;
    using Steamworks;
    using UnityEngine;

    internal class Login : MonoBehaviour
    {
        public UIPanel LoginPanel;
        public UIInput Username;
        public UIInput Password;
        public GenericLoadingScreen loadingScreen;
        public UILabel ErrorLabel;
        public SteamLogin SteamLogin;
        public EmailCapture EmailCapture;

        public bool RememberMe { get; set; }

        void Start()
        {
            Show(false);
            ShowLoadingScreen(false);
            if (SteamAPI.Init())
            {
                SteamLogin.LoginWithSteam();
            }
            else
            {
                SteamLogin.SwapToUsernameAndPasswordLogin();
            }
        }

        public void Show(bool show)
        {
            if (LoginPanel != null)
            {
                LoginPanel.enabled = show;
                LoginPanel.gameObject.SetActive(show);
            }
        }

        public void ShowLoadingScreen(bool show)
        {
            if (loadingScreen != null)
            {
                loadingScreen.gameObject.SetActive(show);
            }
        }

        public void PreAuthentication(Action onReady)
        {
            if (ErrorLabel != null)
            {
                ErrorLabel.text = string.Empty;
                ErrorLabel.gameObject.SetActive(false);
            }
            Show(false);
            onReady();
        }

        public void OnLoginClicked()
        {
            PreAuthentication(() =>
            {
                ShowLoadingScreen(true);
                try
                {
                    RoboAuthService.Authenticate(Username.value, Password.value, OnSteamLoginSuccess, OnLoginError);
                }
                catch (TypeInitializationException exception)
                {
                    OnLoginError(exception);
                }
            });
        }

        public void OnLoginError(Exception exception)
        {
            ShowLoadingScreen(false);
            Show(true);
            if (ErrorLabel != null)
            {
                ErrorLabel.text = exception.Message;
                ErrorLabel.gameObject.SetActive(true);
            }
            Utility.Console.LogError(exception.Message, true);
        }

        public void OnSteamLoginSuccess(Dictionary<string, object> response)
        {
            Show(false);
            ShowLoadingScreen(false);
            ABTest.SetIsNewUser(!PlayerPrefs.HasKey("abTestGroup"));
            EmailCapture.PromptForEmailCaptureIfRequired(Authentication.User.Instance(), () =>
            {
                ShowLoadingScreen(true);
                ServiceLoadingFlow.StartLoading(false, loadingScreen);
            });
        }
    }
}
