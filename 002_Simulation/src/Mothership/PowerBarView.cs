/*
 * Holds the power label and two filled sprites. Once dependencies are injected it binds itself to
 * PowerBarPresenter, which then drives the bars through the two slider properties.
 */
using UnityEngine;
using DG.Tweening;
using Svelto.IoC;

namespace Mothership
{
    class PowerBarView:MonoBehaviour, IDependenciesInjectedListener
    {
        public UILabel CurrentPowerLabel;
        public UISprite CurrentPowerSlider;
        public UISprite PowerAfterPlacementSlider;

        public float    tweenDuration = 0.5f;

        [Inject]
        internal PowerBarPresenter PowerBarController { private get; set; }

        public void OnDependenciesInjected()
        {
            PowerBarController.BindView(this);
        }

        /// <summary>
        /// Maps straight onto the sprite's fillAmount, which NGUI draws as a fraction from 0 to 1.
        /// </summary>
        internal float PowerAfterPlacementSliderValue
        {
            get { return PowerAfterPlacementSlider.fillAmount; }
            set { PowerAfterPlacementSlider.fillAmount = value; }
        }

        internal float CurrentPowerSliderValue
        {
            get { return CurrentPowerSlider.fillAmount; }
            set { CurrentPowerSlider.fillAmount = value; }
        }

        private void Start()
        {}
    }
}
