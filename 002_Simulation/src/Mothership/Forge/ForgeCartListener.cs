/*
 * Carries out forge-cart actions and keeps the displayed total current. Listen receives messages
 * bubbled from child widgets: action messages drive the commit, confirm and empty-cart flows,
 * CubeRecord adds to the cart and CubeStack removes from it. After each change, the layout is
 * rebuilt and a fresh CartTotalMessage is bubbled upward for the total display. Currency changes
 * also trigger a fresh total, so affordability is checked again even when the cart itself has not
 * changed.
 */
using Fabric;
using Svelto.IoC;
using Svelto.SignalChain;
using UnityEngine;

namespace Mothership.Forge
{
    internal sealed class ForgeCartListener : MonoBehaviour, IChainListener
    {
        private ForgeCartLayout _cartLayout;

        private BubbleSignal<IChainRoot> _bubbleSignal;

        [Inject]
        internal CubeInventory2 forgeCart
        {
            private get;
            set;
        }

        [Inject]
        internal ICubeStorage robitsTracker
        {
            private get;
            set;
        }

        private void Start()
        {
            _bubbleSignal = new BubbleSignal<IChainRoot>(transform);
            _cartLayout = GetComponent<ForgeCartLayout>();
            // This registration is paired with the removal in OnDestroy.
            robitsTracker.AddObserver_OnValueChanged(OnRobitsChanged);
        }

        public void Listen(object message)
        {
            if (message is ForgeActionHolder)
            {
                ForgeActionHolder forgeItemActionMessage = message as ForgeActionHolder;
                // Initiate and RemoveAllItems only start a flow on the cart. The matching
                // Confirmed actions carry out the forge or the empty, update the rows and then
                // publish the new total.
                switch (forgeItemActionMessage.ForgeAction)
                {
                    case ForgeActionType.ForgeItemsInitiate:
                        forgeCart.CommitAndNotify();
                        break;
                    case ForgeActionType.ForgeItemsConfirmed:
                        _cartLayout.CloseForgeConfirmDialog();
                        // The layout refresh and both dispatches run inside the callback, so they
                        // reflect the cart after the commit has completed.
                        forgeCart.BeginCommit(delegate
                        {
                            _cartLayout.UpdateCartLayout();
                            _bubbleSignal.Dispatch(new PlaceholderContext());
                            CartTotalMessage message2 = new CartTotalMessage();
                            message2.cartTotal = forgeCart.GetTotalValue();
                            _bubbleSignal.Dispatch(message2);
                        });
                        break;
                    case ForgeActionType.RemoveAllItemsInitiated:
                        forgeCart.CommitOrFail();
                        break;
                    case ForgeActionType.RemoveAllItemsConfirmed:
                        forgeCart.ClearAll();
                        _cartLayout.UpdateCartLayout();
                        _cartLayout.CloseForgeConfirmEmptyCart();
                        CartTotalMessage totalMessage = new CartTotalMessage();
                        totalMessage.cartTotal = forgeCart.GetTotalValue();
                        _bubbleSignal.Dispatch(totalMessage);
                        break;
                }
            }

            // Each branch below republishes the total after the change, so the total label and its
            // colour follow every add or remove.
            if (message is CubeRecord)
            {
                CubeRecord message3 = message as CubeRecord;
                OnAddCubesToCartButton(message3);
                CartTotalMessage message4 = new CartTotalMessage();
                message4.cartTotal = forgeCart.GetTotalValue();
                _bubbleSignal.Dispatch(message4);
            }

            if (message is CubeStack)
            {
                CubeStack message5 = message as CubeStack;
                OnRemoveCubesFromCartButton(message5);
                CartTotalMessage message6 = new CartTotalMessage();
                message6.cartTotal = forgeCart.GetTotalValue();
                _bubbleSignal.Dispatch(message6);
            }
        }

        private void OnRemoveCubesFromCartButton(CubeStack message)
        {
            forgeCart.RemoveCount(message.CubeType, message.Amount);
            EventManager.Instance.PostEvent(AudioFabricEvent.Name(AudioFabricGameEvents.UIRemoveFromBasket));
            _cartLayout.UpdateCartLayout();
        }

        /// <summary>
        /// Adds one cube only when the cart accepts it and the polled balance covers its cost;
        /// otherwise it reports the shortfall.
        /// </summary>
        private void OnAddCubesToCartButton(CubeRecord addRequest)
        {
            if (forgeCart.CanAddCube(addRequest))
            {
                // The cost is computed before polling and captured, so the comparison uses the
                // price at the time of the request.
                long addCubeCost = forgeCart.CalculateCost(addRequest.CubeType, addRequest.Revision);
                robitsTracker.AddObserver_PollRunOnce(delegate(long balance)
                {
                    // A cost equal to the balance is accepted.
                    if (addCubeCost <= balance)
                    {
                        forgeCart.AddCount(addRequest.CubeType, addRequest.Revision);
                        _cartLayout.UpdateCartLayout();
                        EventManager.Instance.PostEvent(AudioFabricEvent.Name(AudioFabricGameEvents.UIAddToBasket));
                    }
                    else
                    {
                        // The shortfall goes through the cart's total-changed event, on which the
                        // layout listens with its not-enough dialog. For example, a cost of 500
                        // against a balance of 320 passes 180.
                        forgeCart.NotifyTotalChanged(addCubeCost - balance);
                        EventManager.Instance.PostEvent(AudioFabricEvent.Name(AudioFabricGameEvents.UIButtonError));
                    }
                });
            }
        }

        private void OnDestroy()
        {
            robitsTracker.RemoveObserver_OnValueChanged(OnRobitsChanged);
        }

        /// <summary>
        /// The new balance is ignored; only the cart total is resent, so the label is recoloured
        /// against the changed balance.
        /// </summary>
        private void OnRobitsChanged(long _)
        {
            CartTotalMessage message = new CartTotalMessage();
            message.cartTotal = forgeCart.GetTotalValue();
            _bubbleSignal.Dispatch(message);
        }
    }
}
