/*
 * Applies recycler chain messages to the injected cart and keeps the cart layout on the same
 * GameObject in step. Add and remove requests change the cart, play a sound and a highlight, then
 * announce a new total. Action messages run the submit, confirm, empty and premium-purchase steps.
 * Changes are announced by bubbling CartTotalChangedMessage or CubeInventoryChangedMessage to the
 * chain root, which broadcasts them back to the grid, the total and this listener.
 */
using Rewired;
using Svelto.IoC;
using Svelto.SignalChain;
using UnityEngine;

namespace Mothership.Recycler
{
    internal sealed class RecyclerCartListener:MonoBehaviour, IInjectionListener, IChainListener
    {
        private RecyclerCartLayout _cartLayout;
        private BubbleSignal<IChainRoot> _bubbleSignal;

        #region DependencyInjection
        [Inject]
        internal CubeInventory3 recycleCart { private get; set; }

        [Inject]
        internal RobitsTracker robitsTracker { private get; set; }

        [Inject]
        internal CommandBuilder CommandFactory { private get; set; }
        #endregion

        #region IInjectionListener
        void IInjectionListener.OnDependenciesInjected()
        {
            // RecyclerCartLayout must be on the same GameObject, because every handler below uses
            // it.
            _cartLayout = GetComponent<RecyclerCartLayout>();
            _bubbleSignal = new BubbleSignal<IChainRoot>(transform);
        }
        #endregion

        #region message handlers

        public void Listen(object message)
        {
            if (message is CartTotalChangedMessage)
            {
                // Also arrives for this listener's own dispatches after the root rebroadcasts
                // them.
                _cartLayout.UpdateCartLayout();
            }

            if (message is RecyclerActionMessage)
            {
                var messageData = message as RecyclerActionMessage;
                // Initiate only submits the cart. No dialog is opened here.
                if (messageData.ActionType == RecyclerActionType.RecycleItemsInitiate)
                {
                    recycleCart.Submit();
                }

                if (messageData.ActionType == RecyclerActionType.RecycleItemsConfirmed)
                {
                    _cartLayout.CloseRecyclerConfirmDialog();
                    // The dialog closes before Craft. The refresh runs in the callback, and the
                    // inventory message makes CubeRecyclerLayout rebuild its buttons with the new
                    // counts.
                    recycleCart.Craft(() =>
                                                           {
                                                               _cartLayout.UpdateCartLayout();
                                                               CartTotalChangedMessage changed = new CartTotalChangedMessage();
                                                               _bubbleSignal.Dispatch(changed);
                                                               CubeInventoryChangedMessage countChanged = new CubeInventoryChangedMessage();
                                                               _bubbleSignal.Dispatch(countChanged);
                                                           });
                }

                // Emptying takes two steps. RemoveAllItems only asks the cart, and
                // RemoveAllItemsConfirmed clears it, refreshes the totals and closes the dialog.
                if (messageData.ActionType == RecyclerActionType.RemoveAllItemsInitiated)
                {
                    recycleCart.RequestEmpty();
                }

                if (messageData.ActionType == RecyclerActionType.RemoveAllItemsConfirmed)
                {
                    recycleCart.ClearCubes();
                    _cartLayout.UpdateCartLayout();
                    _cartLayout.CloseEmptyCartDialog();
                    CartTotalChangedMessage costChanged = new CartTotalChangedMessage();
                    _bubbleSignal.Dispatch(costChanged);
                }
                
                if (messageData.ActionType == RecyclerActionType.StartPremiumPurchase)
                {
                    CommandFactory.Build<StartPremiumPurchaseCommand>().Execute();
                }
            }

            // The total change is dispatched even when the add was refused, so listeners still
            // resync.
            if (message is AddCubesToCartRequest)
            {
                var messageData = message as AddCubesToCartRequest;
                OnAddCubesToCartButton(messageData);
                CartTotalChangedMessage costChanged = new CartTotalChangedMessage();
                _bubbleSignal.Dispatch(costChanged);
            }

            if (message is RemoveCubesFromCartRequest)
            {
                var messageData = message as RemoveCubesFromCartRequest;
                OnRemoveCubesFromCartButton(messageData);
                CartTotalChangedMessage costChanged = new CartTotalChangedMessage();
                _bubbleSignal.Dispatch(costChanged);
            }

            // Totals are recalculated first, so the layout and the broadcast read the new values.
            if(message is PremiumChangedMessage)
            {
                recycleCart.RecalculateTotals();
                _cartLayout.UpdateCartLayout();
                _bubbleSignal.Dispatch(new CartTotalChangedMessage());
            }
        }
        #endregion

        #region private methods

        /// <summary>
        /// message.CubeId holds the quantity set by RecyclerAddOrRemoveItemButton.
        /// </summary>
        private void OnRemoveCubesFromCartButton(RemoveCubesFromCartRequest message)
        {
            recycleCart.RemoveCubes(message.CubeType, message.CubeId);

            Fabric.EventManager.Instance.PostEvent(AudioFabricEvent.Name(AudioFabricGameEvents.UIRemoveFromBasket));

            _cartLayout.UpdateCartLayout();
            _cartLayout.PlayHighlightAnimation(message.CubeType);
        }

        private void OnAddCubesToCartButton(AddCubesToCartRequest message)
        {
            // A refused add plays the error sound and returns before the layout refresh and the
            // highlight.
            bool addedToCart = recycleCart.TryAddCubes(message.CubeType, message.quantity);

            if (!addedToCart) //if it wasn't added to the cart, the item couldn't be recycled
            {
                Fabric.EventManager.Instance.PostEvent(AudioFabricEvent.Name(AudioFabricGameEvents.UIButtonError));   
                return;
            }
            
            _cartLayout.UpdateCartLayout();
            _cartLayout.PlayHighlightAnimation(message.CubeType);

            Fabric.EventManager.Instance.PostEvent(AudioFabricEvent.Name(AudioFabricGameEvents.UIAddToBasket));
        }

        #endregion
    }
}
