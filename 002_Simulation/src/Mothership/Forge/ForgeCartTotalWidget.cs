/*
 * Switches the total label between the within-balance and balance-exceeded colours set in the
 * inspector.
 */
using UnityEngine;

namespace Mothership.Forge
{
    internal sealed class ForgeCartTotalWidget : MonoBehaviour
    {
        public UILabel totalRobits;

        public Color withinBalanceColour;

        public Color balanceExceededColour;

        public void OverBalance(bool setOverBalance)
        {
            if (setOverBalance)
            {
                totalRobits.color = balanceExceededColour;
            }
            else
            {
                totalRobits.color = withinBalanceColour;
            }
        }
    }
}
