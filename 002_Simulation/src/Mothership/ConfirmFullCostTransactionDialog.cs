/*
 * Dialog that writes an unsigned full cost into its label without digit grouping, then activates
 * itself; Hide deactivates it.
 */
using UnityEngine;

namespace Mothership
{
    internal class ConfirmFullCostTransactionDialog : MonoBehaviour
    {
        public UILabel fullCost;

        public void Show(uint fullCost)
        {
            this.fullCost.text = fullCost.ToString();
            base.gameObject.SetActive(true);
        }

        public void Hide()
        {
            base.gameObject.SetActive(false);
        }
    }
}
