/*
 * Holds the label that RecyclerCartTotalListener writes the cart's total cube count into.
 */
using UnityEngine;

// ReSharper disable once CheckNamespace
namespace Mothership.Recycler
{
    internal sealed class RecyclerCartTotalWidget:MonoBehaviour
    {
        #region class members
        public UILabel totalRobits;
        #endregion
    }
}
