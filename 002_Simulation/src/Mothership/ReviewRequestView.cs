/*
 * Relays button clicks that arrive through the signal chain to onClick subscribers. It registers
 * itself with the injected presenter as soon as its dependencies are injected.
 */
using System;
using UnityEngine;
using Svelto.IoC;
using Svelto.SignalChain;

namespace Mothership
{
    internal class ReviewRequestView : MonoBehaviour, IDependenciesInjectedListener, IChainListener
    {
        public event Action<ButtonType> onClick; 
        
        [Inject]
        internal ReviewRequestPresenter controller { get; set; } 
        
        /// <summary>
        /// Enables the component as well as activating the GameObject; Hide reverses both.
        /// </summary>
        public void Show()
        {
            this.enabled = true; 
            this.gameObject.SetActive(true);
        }

        public void Hide()
        {
            this.enabled = false;
            this.gameObject.SetActive(false);
        }

        public bool IsActive()
        {
            return this.gameObject.activeSelf;
        }

        public void OnDependenciesInjected()
        {
            controller.SetView(this);
        }

        /// <summary>
        /// Payloads that are not a ButtonType are ignored, and nothing happens when onClick has no
        /// subscribers.
        /// </summary>
        public void Listen(object info)
        {
            if (info is ButtonType bType)
            {
                onClick?.Invoke(bType);
            }
        }
    }
}
