/*
 * Shows and hides a cube selection panel for one screen type, registering itself with the injected
 * presenter on Start and passing every signal-chain event straight to it. Hide also closes the
 * build confirmation popup, and the presenter can read the don't-show-again checkbox.
 */
using UnityEngine;
using Fabric;

using Svelto.IoC;
using Svelto.SignalChain;

namespace Mothership.Inventory
{
    sealed class CubeSelector : MonoBehaviour, IChainListener, IChainRoot
    {
        public ScreenType screenType;
        public GameObject buildConfirmPopup;
        public UIToggle dontShowAgainCheckbox;

        bool _isActive;

        [Inject] internal CubeSelectionPresenter presenter { private get; set; }

        private void Start()
        {
            presenter.SetCubeSelector(screenType, this);
            // Hides only after registering, so the presenter already holds this selector when it
            // starts hidden.
            Hide();
        }

        public void Show()
        {
            _isActive = true;
            gameObject.SetActive(true);
            Telemetry.LogHeartbeatA();
        }

        public void Hide()
        {
            _isActive = false;
            // Closing the popup here means a later Show never reopens it on its own.
            buildConfirmPopup.SetActive(false);
            gameObject.SetActive(false);
        }

        public bool IsActive()
        {
            return _isActive;
        }

        public void Listen(object anObject)
        {
            presenter.FireChanged(anObject);
        }

        public void ShowBuildConfirmPopUp(bool show)
        {
            buildConfirmPopup.SetActive(show);
        }

        internal bool GetToggleButtonstate()
        {
            return dontShowAgainCheckbox.value;
        }
    }
}
