/*
 * Popup that shows awarded bundles. After injection, the BundleAwardPresenter binds to it and
 * drives it through Show and Hide.
 */
namespace Mothership
{
    using Svelto.IoC;
    using UnityEngine;
    internal class BundleAwardDialog : UnityEngine.MonoBehaviour, IDependenciesInjectedListener
    {
        public UIButton Submit;
        public UILabel Bundles;
        private BundleAwardPresenter _controller;
        [Inject] public BundleAwardPresenter Controller { get { return _controller; } set { _controller = value; } }
        /// <summary>
        /// Show and Hide switch the component and its GameObject together.
        /// </summary>
        public void Show() { enabled = true; gameObject.SetActive(true); }
        public void Hide() { enabled = false; gameObject.SetActive(false); }
        public void OnDependenciesInjected() { Controller.BindDialog(this); }
    }
}
