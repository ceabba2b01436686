/*
 * Acts as the root of a recycler screen's message chain. It registers itself with the injected
 * presenter under its screen type, then relays cart, inventory and action messages down its own
 * hierarchy. Listeners below reach it by bubbling messages upward, and it rebroadcasts only the
 * five accepted types, so requests from buttons return to the cart and grid listeners. Show and
 * PremiumChanged start broadcasts of their own so that totals and buttons refresh.
 */
using Svelto.IoC;
using Svelto.SignalChain;
using UnityEngine;
using Svelto.Context;
using Svelto.Factories;

namespace Mothership.Recycler
{
    internal sealed class CubeRecycler : MonoBehaviour, IChainRoot
    {
        [Inject]
        internal PremiumBonusController presenter
        {
            private get
            {
                return _presenter;
            }
            set
            {
                _presenter = value;
            }
        }

        public ScreenType screenType;
        public UILabel PremiumBonusButtonLabel;
        public UILabel PremiumBonusActiveLabel;
        public GameObject GetPremiumGameObject;
        public GameObject HasPremiumGameObject;
        Transform gameContext;

        bool _isActive;
        PremiumBonusController _presenter;

		void Start ()
        {
            // The screen starts hidden after registering, and Show must be called to open it.
            presenter.RegisterRecycler(screenType, this);
            Hide();
        }

        public void Listen(object message)
        {
            if(message is AddCubesToCartRequest
                || message is RemoveCubesFromCartRequest
                || message is CartTotalChangedMessage
                || message is RecyclerActionMessage
                || message is CubeInventoryChangedMessage)
            {
                new SignalChain(transform).Broadcast(message);
            }
        }

        public void Show()
        {
            _isActive = true;
            gameObject.SetActive(true);
            // Sent on every open so the total labels and the cube widgets below resync with the
            // cart.
            CartTotalChangedMessage costChanged = new CartTotalChangedMessage();
            new SignalChain(transform).Broadcast(costChanged);
        }

        public void PremiumChanged()
        {
            PremiumChangedMessage boostChanged = new PremiumChangedMessage();
            new SignalChain(transform).Broadcast(boostChanged);
        }

        public void Hide()
        {
            _isActive = false;
            gameObject.SetActive(false);
        }

        public bool IsActive()
        {
            return _isActive;
        }
    }
}
