/*
 * Shows a reminder with three buttons that each close the dialog first and then branch: Submit
 * opens EmailResendDialog with the resend callback passed in, while Skip and Cancel post an
 * analytics event and call the caller's own callback. Show adds the handlers and Hide clears them,
 * so each showing carries exactly one set.
 */
namespace Login
{
    using System;
    using UnityEngine;

    public class EmailReminderDialog : MonoBehaviour
    {
        public UIPanel Panel;
        public UIButton Submit;
        public UIButton Skip;
        public UIButton Cancel;
        public EmailResendDialog EmailResendDialog;

        public void Show(Action<string, Action, Action<Exception>> onResendSubmit, Action onSkipSubmit, Action onCancelSubmit)
        {
            this.Show();

            // The resend callback is passed through unchanged; EmailResendDialog is what calls it,
            // with the address and its own success and failure callbacks.
            this.Submit.onClick.Add(new EventDelegate(() =>
            {
                this.Hide();
                this.EmailResendDialog.Show(onResendSubmit);
            }));

            this.Skip.onClick.Add(new EventDelegate(() =>
            {
                this.Hide();
                AnalyticsReporter.PostEvent(ObfuscatedStrings.GetString(1517089956), "Email", "Email-Dont-Keep");
                // Hide runs before the callback, so the callback finds this dialog already
                // inactive and its handlers gone.
                onSkipSubmit();
            }));

            this.Cancel.onClick.Add(new EventDelegate(() =>
            {
                this.Hide();
                AnalyticsReporter.PostEvent(ObfuscatedStrings.GetString(1517089956), "Email", "Email-Cancel");
                onCancelSubmit();
            }));
        }

        private void Show()
        {
            this.Panel.enabled = true;
            this.Panel.gameObject.SetActive(true);

            this.enabled = true;
            this.gameObject.SetActive(true);
        }

        private void Hide()
        {
            this.Panel.enabled = false;
            this.Panel.gameObject.SetActive(false);

            this.enabled = false;
            this.gameObject.SetActive(false);

            // Show only adds handlers and never removes them, so without these clears a second
            // Show would make one click run every earlier callback too.
            this.Submit.onClick.Clear();
            this.Skip.onClick.Clear();
            this.Cancel.onClick.Clear();
        }
    }
}
