/*
 * Shows the spot cooldown as a countdown label. SpotManager calls StartCooldown with a duration,
 * which restarts the animation, and Update then prints the remaining time to one decimal place
 * until it runs out. Start registers with both injected services and OnDestroy unregisters, so
 * injection must happen before Start. SetStyle hides the display in either split-screen layout.
 */
using Svelto.IoC;
using UnityEngine;

namespace Simulation
{
    sealed class SpotCooldownDisplay: MonoBehaviour, IStatsListener
    {
        public GameObject AnimationRoot;
        public UILabel TimeLabel;
        public string CooldownAnimation = string.Empty;
        
        SpotManager _spotManager;
        Animation _animation;
        float _cooldownTimeRemaining = 0;

        StatsRegistry _battleHudStyleController;

        void Start()
        {
            _animation = AnimationRoot.GetComponent<Animation>();
            Register();
            _battleHudStyleController.Register(this);
        }

        [Inject]
        internal SpotManager spotManager
        {
            private get { return _spotManager; }
            set { _spotManager = value; }
        }

        [Inject]
        internal StatsRegistry battleHudStyleController
        {
            private get { return _battleHudStyleController; }
            set { _battleHudStyleController = value; }
        }

        void OnDestroy()
        {
            Unregister();
            _battleHudStyleController.Unregister(this);
        }

        void Update()
        {
            // Once the timer crosses zero, the label is cleared and the value stays negative, so
            // later frames do nothing until the next cooldown: 0.05 left and a 0.1 second frame
            // give -0.05 and a blank label.
            if(_cooldownTimeRemaining > 0)
            {
                _cooldownTimeRemaining -= Time.deltaTime;
                if(_cooldownTimeRemaining < 0)
                {
                    TimeLabel.text = string.Empty;
                    return;
                }

                TimeLabel.text = _cooldownTimeRemaining.ToString("0.0");
            }
        }

        void StartCooldown(float time)
        {
            _cooldownTimeRemaining = time;
            _animation.Play(CooldownAnimation);
            // Rewinding after Play returns the animation to its start, so a new cooldown always
            // begins from the first frame.
            _animation.Rewind();
        }

        void Register()
        {
            spotManager.RegisterCooldownListener(StartCooldown);
        }

        void Unregister()
        {
            spotManager.UnregisterCooldownListener(StartCooldown);
        }

        /// <summary>
        /// Layouts not listed here leave the active state unchanged.
        /// </summary>
        public void SetStyle(ScreenLayer value)
        {
            switch (value)
            {
                case ScreenLayer.HORIZONTAL_SPLIT:
                    gameObject.SetActive(false);
                    break;
                case ScreenLayer.VERTICAL_SPLIT:
                    gameObject.SetActive(false);
                    break;
                case ScreenLayer.FULLSCREEN:
                    gameObject.SetActive(true);
                    break;
            }
        }
    }
}
