/*
 * A modal e-mail entry dialog. Show opens it prefilled with the user's current address and stores
 * three callbacks. Submit checks the text against an address pattern and hands it to the submit
 * callback. Skip and cancel hide the dialog, post an analytics event and call their own callback.
 */
using System;
using System.Text.RegularExpressions;
using UnityEngine;

namespace Login
{
    public class EmailCaptureDialog : MonoBehaviour
    {
        public UIPanel Panel;
        public UIInput EmailAddress;
        public UILabel EmailAddressMessage;

        public UIButton Submit;
        public UIButton Skip;
        public UIButton Cancel;

        /// <summary>
        /// Receives the address, a callback to run on success and one to run with the failure
        /// exception.
        /// </summary>
        private Action<string, Action, Action<Exception>> _onSubmitAction;
        private Action _onSkipAction;
        private Action _onCancelAction;

        // http://emailregex.com/
        Regex EmailAddressRFC5322 = new Regex(
        @"\A(?:[a-z0-9!#$%&'*+/=?^_`{|}~-]+(?:\.[a-z0-9!#$%&'*+/=?^_`{|}~-]+)*|""(?:[\x01-\x08\x0b\x0c\x0e-\x1f\x21\x23-\x5b\x5d-\x7f]|\\[\x01-\x09\x0b\x0c\x0e-\x7f])*"")@(?:(?:[a-z0-9](?:[a-z0-9-]*[a-z0-9])?\.)+[a-z0-9](?:[a-z0-9-]*[a-z0-9])?|\[(?:(?:(2(5[0-5]|[0-4][0-9])|1[0-9][0-9]|[1-9]?[0-9]))\.){3}(?:(2(5[0-5]|[0-4][0-9])|1[0-9][0-9]|[1-9]?[0-9])|[a-z0-9-]*[a-z0-9]:(?:[\x01-\x08\x0b\x0c\x0e-\x1f\x21-\x5a\x53-\x7f]|\\[\x01-\x09\x0b\x0c\x0e-\x7f])+)\])\z", RegexOptions.IgnoreCase);

        public void Show(Action<string, Action, Action<Exception>> onSubmitAction, Action onSkipAction, Action onCancelAction)
        {
            // The dialog is made visible before the callbacks are stored; they stay in place until
            // the next call.
            Show();
            EmailAddressMessage.enabled = false;
            EmailAddress.onChange.Add(new EventDelegate());
            EmailAddress.value = Authentication.User.Instance().EmailAddress;

            _onSubmitAction = onSubmitAction;
            _onSkipAction = onSkipAction;
            _onCancelAction = onCancelAction;
        }

        public void OnSubmitClicked()
        {
            // An address failing the pattern shows a localized message and returns without calling
            // the submit callback.
            if (!EmailAddressRFC5322.IsMatch(EmailAddress.value))
            {
                EmailAddressMessage.text = Localization.Get("Email_Validation_Failure");
                EmailAddressMessage.enabled = true;
                return;
            }

            EmailAddressMessage.enabled = false;
            _onSubmitAction(
                EmailAddress.value, () => {
                    AnalyticsReporter.PostEvent("emailcapture", "dialog" , "accept prompt");
                    Hide();
                },
                exception =>
                {
                    // A duplicate address keeps the dialog open with an in-use message so the
                    // player can retry; any other failure closes it and takes the skip path.
                    if (exception is Assets.Scripts.Services.Users.DuplicateEmailAddressException)
                    {
                        Show();
                        EmailAddressMessage.text = Localization.Get("Email_InUse_Failure");
                        EmailAddressMessage.enabled = true;
                    }
                    else
                    {
                        Hide();
                        _onSkipAction();
                    }
                });
        }

        public void OnSkipClicked()
        {
            // Skip and cancel both hide before calling out, and need the callbacks set by the
            // three-argument Show.
            Hide();
            AnalyticsReporter.PostEvent("emailcapture", "dialog" , "no thank you");
            _onSkipAction();
        }

        public void OnCancelClicked()
        {
            Hide();
            AnalyticsReporter.PostEvent("emailcapture", "dialog" , "ask again");
            _onCancelAction();
        }

        void Show()
        {
            // Show and Hide toggle the panel and this component along with both GameObjects.
            Panel.enabled = true;
            Panel.gameObject.SetActive(true);
            enabled = true;
            gameObject.SetActive(true);
        }

        void Hide()
        {
            Panel.enabled = false;
            Panel.gameObject.SetActive(false);
            enabled = false;
            gameObject.SetActive(false);
        }
    }
}
