/*
 * Lets the user confirm or edit their email address and passes it to a caller-supplied action.
 * Show pre-fills the address and stores the action. The Submit click checks the address against a
 * pattern, disables Submit and shows a loading screen. It then waits for the action to call back
 * with success or with an exception, which it sorts by type.
 */
namespace Login
{
    using Assets.Scripts.Services.Users;
    using System;
    using System.Text.RegularExpressions;
    using UnityEngine;

    public class EmailResendDialog : MonoBehaviour
    {
        public UIPanel Panel;
        public UIInput EmailAddress;
        public UILabel EmailAddressMessage;
        public UIButton Submit;
        public GenericLoadingScreen loadingScreen;
        public TooManyEmailConfirmationDialog tooManyEmailConfirmationDialog;

        private Action<string, Action, Action<Exception>> _onSubmitAction;
        private Regex EmailAddressRFC5322 = new Regex(@"\A[a-zA-Z0-9!#$%&'*+\/=?^_`{|.}~-]+"
            + "@"
            + @"(?:[a-zA-Z0-9](?:[a-zA-Z0-9-]*[a-zA-Z0-9])?\.)+[a-zA-Z0-9](?:[a-zA-Z0-9-]*[a-zA-Z0-9])?\z", RegexOptions.IgnoreCase);

        public void Show(Action<string, Action, Action<Exception>> onSubmitAction)
        {
            this.Show();
            this.EmailAddressMessage.enabled = false;
            this.EmailAddress.onChange.Add(new EventDelegate());
            this.EmailAddress.value = Authentication.User.Instance().EmailAddress;
            this._onSubmitAction = onSubmitAction;
        }

        public void OnClickSubmitButton()
        {
            // Submit stays disabled while a request is in flight; the invalid branch below and
            // both callbacks turn it back on.
            this.Submit.enabled = false;
            if (EmailAddressRFC5322.IsMatch(this.EmailAddress.value))
            {
                this.EmailAddressMessage.enabled = false;

                AnalyticsReporter.PostEvent(ObfuscatedStrings.GetString(1517089956), "Email", "Email-Submit");

                this.UpdateEmail();
            }
            else
            {
                this.EmailAddressMessage.text = Localization.Get(ObfuscatedStrings.GetString(1517089991));
                this.EmailAddressMessage.enabled = true;
                this.Submit.enabled = true;
            }
        }

        private void UpdateEmail()
        {
            this.loadingScreen.gameObject.SetActive(true);
            // If the action never calls either callback, the loading screen stays up and Submit
            // stays disabled.
            this._onSubmitAction(this.EmailAddress.value, () =>
            {
                this.loadingScreen.gameObject.SetActive(false);
                this.Submit.enabled = true;
                this.Hide();
            }, (Exception e) =>
            {
                this.loadingScreen.gameObject.SetActive(false);
                this.Submit.enabled = true;

                if (e is DuplicateEmailAddressException)
                {
                    this.EmailAddressMessage.text = StringTableBase<StringTable>.Instance.GetString(ObfuscatedStrings.GetString(1517089905));
                    this.EmailAddressMessage.enabled = true;
                }
                else if (e is TooManyConfirmationCodesException)
                {
                    // Only the game object is switched off here, leaving the panel enabled; Hide
                    // is handed to the other dialog as its callback.
                    this.gameObject.SetActive(false);
                    this.tooManyEmailConfirmationDialog.Show(this.Hide);
                }
                else
                {
                    this.Hide();
                    // Any other failure closes the dialog and then throws out of this callback, so
                    // it reaches whatever code invoked the failure callback.
                    throw e;
                }
            });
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
        }
    }
}
