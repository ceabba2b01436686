namespace Login
{
    using System;
    using UnityEngine;

    public class TooManyEmailConfirmationDialog : MonoBehaviour
    {
        public UIPanel Panel;
        public UIButton Submit;

        public void Show(Action onClose)
        {
            this.Panel.enabled = true;
            this.Panel.gameObject.SetActive(true);

            this.enabled = true;
            this.gameObject.SetActive(true);

            this.Submit.onClick.Add(new EventDelegate(() =>
            {
                this.Hide();
                onClose();
            }));
        }

        private void Hide()
        {
            this.Panel.enabled = false;
            this.Panel.gameObject.SetActive(false);

            this.enabled = false;
            this.gameObject.SetActive(false);

            this.Submit.onClick.Clear();
        }
    }
}
