/*
 * Shows a dialog by filling its header and message labels and activating its GameObject. Hiding
 * only deactivates it and leaves the label text in place.
 */
using UnityEngine;

namespace Mothership
{
    internal class RecyclerInfoDialog : MonoBehaviour
    {
        public UILabel headerLabel;
        public UILabel infoLabel;
        public GameObject okButton;
        public void Show(string header, string message)
        {
            headerLabel.text = header;
            infoLabel.text = message;
            gameObject.SetActive(true);
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }
    }
}
