/*
 * Shows a reward notice and then runs a caller action when the player confirms. The reward key
 * picks which of two labels is visible, and Submit adds a one-shot handler that Hide clears.
 */
namespace Login
{
    using System;
    using UnityEngine;

    public class EmailRewardDialog : MonoBehaviour
    {
        public UIPanel Panel;
        public UILabel Reward1Day;
        public UILabel Reward3Day;
        public UIButton Submit;

        public void Show(string reward, Action submitAction)
        {
            // Both labels are switched off first so that a label from an earlier showing doesn't
            // stay visible.
            this.Reward1Day.gameObject.SetActive(false);
            this.Reward3Day.gameObject.SetActive(false);

            switch (reward)
            {
                case "srk.email.reward1day":
                    this.Reward1Day.enabled = true;
                    this.Reward1Day.gameObject.SetActive(true);
                    break;

                case "srk.email.reward3day":
                    this.Reward3Day.enabled = true;
                    this.Reward3Day.gameObject.SetActive(true);
                    break;

                // An unknown key leaves both labels hidden, but the dialog still opens.
                default:
                    break;
            }

            this.Show();

            this.Submit.onClick.Add(new EventDelegate(() =>
            {
                this.Hide();
                submitAction();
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

            // Without this clear, each Show would add another handler, and a single click would
            // call every earlier submitAction.
            this.Submit.onClick.Clear();
        }
    }
}
