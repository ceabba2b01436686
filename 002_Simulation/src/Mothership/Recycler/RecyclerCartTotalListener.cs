/*
 * Shows the cart's total cube count in the sibling RecyclerCartTotalWidget's label each time a
 * CartTotalChangedMessage arrives.
 */
using System.Globalization;
using Svelto.IoC;
using Svelto.SignalChain;
using UnityEngine;

namespace Mothership.Recycler
{
    internal sealed class RecyclerCartTotalListener : MonoBehaviour, IInjectionListener, IChainListener
    {
        #region Dependency Injection
        [Inject]
        internal CubeInventory3 recyclerCart { private get; set; }
        #endregion

        private RecyclerCartTotalWidget _cartTotalWidget;

        #region IInjectionListener
        public void OnDependenciesInjected()
        {
            _cartTotalWidget = GetComponent<RecyclerCartTotalWidget>();
            // This placeholder stays until the first total message. CubeRecycler.Show broadcasts
            // one on every open.
            _cartTotalWidget.totalRobits.text = "---";
        }
        #endregion

        #region IChainListener
        public void Listen(object message)
        {
            if (message is CartTotalChangedMessage)
            {
                HandleRecyclerCartTotalChangedMessage(recyclerCart.GetTotalCubeCount());
            }
        }
        #endregion

        #region Handlers
        private void HandleRecyclerCartTotalChangedMessage(long total)
        {
            // Groups thousands with commas under the invariant culture and shows 0 for a zero
            // total, so 1234567 becomes 1,234,567.
            _cartTotalWidget.totalRobits.text = total.ToString("###,###,##0", CultureInfo.InvariantCulture);
        }
        #endregion
    }
}
