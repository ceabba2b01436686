/*
 * Shows a cost message containing the given amount and makes the dialog object visible; Hide just
 * deactivates it again.
 */
using UnityEngine;

namespace Mothership
{
    class NotEnoughMoneyDialog:MonoBehaviour
    {
        public UILabel costLabel;
        public GameObject okButton;

        public void Show(long cost)
        {
            costLabel.text = string.Format("Not enough money! Cost: {0}", cost);

            gameObject.SetActive(true);
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }
    }
}
