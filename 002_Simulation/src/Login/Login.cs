namespace Login
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.SceneManagement;

    internal class Login : MonoBehaviour
    {
        public UIPanel LoginPanel;
        public UILabel loadingScreen;
        public UILabel ErrorLabel;
        public string NextSceneName;

        public bool RememberMe { get; set; }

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
            ShowLoadingScreen(true);
            if (!string.IsNullOrEmpty(NextSceneName))
            {
                SceneManager.LoadSceneAsync(NextSceneName);
            }
        }
    }
}
