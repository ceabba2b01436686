/*
 * Shows a cost message with the given amount and activates the dialog object; Hide deactivates it,
 * and okButton is not used here.
 */
using UnityEngine;

namespace Mothership
{
    class NotEnoughRobitsDialog : MonoBehaviour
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
