/*
 * A dialog with resend and cancel buttons. Resend opens a browser page whose base address is a
 * string table entry. Both buttons hide the panel and this object, then call the callback stored
 * by Show.
 */
using System;
using UnityEngine;

namespace Login
{
    class AccountUnverifiedDialog : MonoBehaviour
    {
        public UIPanel panel;

        Action _onClose;

        public void Show(Action onClose)
        {
            _onClose = onClose;
            panel.gameObject.SetActive(true);
            gameObject.SetActive(true);
        }

        public void OnResendEmailClick()
        {
            Application.OpenURL(
                string.Format("{0}/my_account/send_validation_email",
                    StringTable.Instance.GetString(ObfuscatedStrings.GetString(1517089566))));
            Hide();
        }

        public void OnCancelClick()
        {
            Hide();
        }

        void Hide()
        {
            panel.gameObject.SetActive(false);
            gameObject.SetActive(false);
            _onClose();
        }
    }
}
