/*
 * Shows the cart total and colours it according to whether the player can afford it.
 * CartTotalMessage values arriving through the signal chain update the label, and the cart is then
 * asked whether the total is affordable. Messages are ignored until dependency injection has
 * finished.
 */
using Svelto.IoC;
using Svelto.SignalChain;
using System.Globalization;
using UnityEngine;

namespace Mothership.Forge
{
    internal sealed class ForgeCartTotalListener : MonoBehaviour, IDependenciesInjectedListener, IChainListener
    {
        private ForgeCartTotalWidget _cartTotalWidget;

        private bool _isReady;

        [Inject]
        internal CubeInventory2 forgeCart
        {
            private get;
            set;
        }

        private void Awake()
        {
            _cartTotalWidget = GetComponent<ForgeCartTotalWidget>();
            // The label starts at zero until the first total message arrives.
            _cartTotalWidget.totalRobits.text = "0";
        }

        public void OnDependenciesInjected()
        {
            // Set only once forgeCart has been injected; Listen relies on this flag before it uses
            // the cart.
            this._isReady = true;
        }

        public void Listen(object message)
        {
            if (!_isReady)
            {
                return;
            }

            if (message is CartTotalMessage)
            {
                CartTotalMessage message2 = message as CartTotalMessage;
                HandleForgeCartTotalChangedMessage(message2.cartTotal);
            }
        }

        private void HandleForgeCartTotalChangedMessage(long currentValue)
        {
            // The text is written right away, and the colour is set later when CheckAffordable
            // calls back; isOver true selects the exceeded colour.
            _cartTotalWidget.totalRobits.text = currentValue.ToString("0", CultureInfo.InvariantCulture);
            forgeCart.CheckAffordable(delegate(bool isOver)
            {
                if (isOver)
                {
                    ColouriseLabel(val: true);
                }
                else
                {
                    ColouriseLabel(val: false);
                }
            });
        }

        private void ColouriseLabel(bool val)
        {
            _cartTotalWidget.OverBalance(val);
        }
    }
}
