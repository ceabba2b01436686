/*
 * Drives a practice-mode kill bar. The injected presenter is initialized once in Start and pushes
 * kill counts, the high streak, fill percentages and crate changes into this view. UpdateBar only
 * sets a target and per-second speeds; Update then moves the foreground and background sprites
 * toward that target each frame. UpdateCrateIcons shifts the three crate sprites one slot back,
 * plays the attached animation and posts a Fabric audio event. UpdateCrateLabels writes localized
 * crate names.
 */
using UnityEngine;
using System;
using System.Text;

namespace Simulation
{
    class PracticeCrateAwardBarView : MonoBehaviour
    {
        /// <summary>
        /// Seconds the foreground takes to cover a growing fill change; the background, and both
        /// sliders when shrinking, are sped up by backgroundDurationMultiplier.
        /// </summary>
        public float sliderAnimationDuration = .5f;

        public float backgroundDurationMultiplier = 2f;

        public UILabel labelKills;
        public UILabel labelHighStreak;
        public UISprite foregroundSlider;
        public UISprite backgroundSlider;

        public UILabel awardCrateName;
        public UILabel currentAwardCrateName;
        public UILabel nextAwardCrateName;

        public UISprite previous;
        public UISprite current;
        public UISprite next;

        public string[] audioEvents;

        private Animation _animation;
        private float _foreSpeed;
        private float _backSpeed;
        private bool _growing;
        /// <summary>
        /// Target fill the sliders move toward, which is the last percentage passed to UpdateBar.
        /// </summary>
        private float _fillAmount;
        private StringBuilder _sb = new StringBuilder();
        
        // Inject Properties

        private PracticeCrateAwardPresenter _presenter;
		[Svelto.IoC.Inject]
        internal PracticeCrateAwardPresenter presenter
        {
            private get { return this._presenter; }
            set { _presenter = value; }
        }

        void Awake()
        {
            _animation = GetComponent<Animation>();
            // Samples the clip at its end so the icons sit in the clip's final pose until the
            // first crate change plays it.
            _animation.clip.SampleAnimation(gameObject, _animation.clip.length);
            // Uses the sprite names CrateToSpriteName returns for Rusty (next) and Undefined
            // (current).
            next.spriteName = ObfuscatedStrings.GetString(1517143016);
            current.spriteName = ObfuscatedStrings.GetString(1517143002);
        }

        void Start()
        {
            // The bar starts hidden until Show is called; without an injected presenter the view
            // is never initialized.
            gameObject.SetActive(false);

			if (_presenter != null) 
			{
            	presenter.Initialize (this);
			}
        }

        internal void UpdateKillsValues(int kills, int needed)
        {
            // Clearing Length reuses one builder for every update; a needed of int.MaxValue shows
            // a fixed string instead of the number.
            _sb.Length = 0;
            _sb.Append(kills.ToString());
            _sb.Append('/');
            _sb.Append((needed == int.MaxValue) ? ObfuscatedStrings.GetString(1517142980) : needed.ToString());
            labelKills.text = _sb.ToString();
        }

        internal void Show()
        {
            gameObject.SetActive(true);
        }

        internal void UpdateHighScore(int score)
        {
            labelHighStreak.text = score.ToString();
        }

        internal void UpdateBar(float percentage)
        {
            // Rate per second that closes the gap in sliderAnimationDuration. For example, 0.2 to
            // 0.6 over 0.5 gives 0.8, so the background runs at 1.6 and arrives in 0.25 s.
            // Shrinking from 0.6 to 0.2 sets both speeds to -1.6, so each slider takes 0.25 s.
            if (percentage == _fillAmount)
            {
                return;
            }
            float s = (percentage - _fillAmount) / sliderAnimationDuration;
            _fillAmount = percentage;
            _growing = s > 0;
            if (!_growing)
            {
                _foreSpeed = s * backgroundDurationMultiplier;
                _backSpeed = s * backgroundDurationMultiplier;
            }
            else
            {
                _foreSpeed = s;
                _backSpeed = s * backgroundDurationMultiplier;
            }
        }

        internal void UpdateCrateIcons(Loot.CrateCategory currentId, Loot.CrateCategory newId)
        {
            // Shifts the icons one slot: previous takes current, current takes next, and next
            // shows newId.
            previous.spriteName = current.spriteName;
            current.spriteName = next.spriteName;
            next.spriteName = CrateToSpriteName(newId);
            _animation.Play();

            // audioEvents is indexed by the enum's integer value, so it needs an entry for every
            // category passed as currentId.
            Fabric.EventManager.Instance.PostEvent(audioEvents[(int) currentId], Fabric.EventAction.PlayAudio);
            awardCrateName.text = CrateData.GetCategoryName(currentId);
        }

        void Update()
        {
            UpdateSlider(foregroundSlider, _foreSpeed);
            // While shrinking, the background waits until the foreground reaches the target, so
            // the lost part stays visible briefly.
            if (_growing || foregroundSlider.fillAmount == _fillAmount)
            {
                UpdateSlider(backgroundSlider, _backSpeed);
            }
        }

        void UpdateSlider(UISprite slider, float speed)
        {
            // Steps toward the target without passing it; a slider already at the target, or on
            // its far side, is snapped to it.
            if ((_growing && slider.fillAmount < _fillAmount) || (!_growing && slider.fillAmount > _fillAmount))
            {
                slider.fillAmount = _growing
                    ? Mathf.Min(slider.fillAmount + speed * Time.deltaTime, _fillAmount)
                    : Mathf.Max(slider.fillAmount + speed * Time.deltaTime, _fillAmount);
            }
            else
            {
               slider.fillAmount = _fillAmount;                           
            }
        }

        /// <summary>
        /// Maps each category to its crate sprite name; any other value gives an empty string.
        /// </summary>
        private String CrateToSpriteName(Loot.CrateCategory crate)
        {
            switch (crate)
            {
                case Loot.CrateCategory.Undefined: return ObfuscatedStrings.GetString(1517143002);
                case Loot.CrateCategory.Rusty: return ObfuscatedStrings.GetString(1517143016);
                case Loot.CrateCategory.Bronze: return ObfuscatedStrings.GetString(1517142973);
                case Loot.CrateCategory.Silver: return ObfuscatedStrings.GetString(1517142952);
                case Loot.CrateCategory.Gold: return ObfuscatedStrings.GetString(1517142939);
                case Loot.CrateCategory.Diamond: return ObfuscatedStrings.GetString(1517142916);
                case Loot.CrateCategory.Protonium: return ObfuscatedStrings.GetString(1517142896);
                default: return String.Empty;
            }
        }

        /// <summary>
        /// Looks up each category's localized name in the string table; Undefined and unknown
        /// values give an empty label.
        /// </summary>
        private String CrateCategoryToName(Loot.CrateCategory crate)
        {
            switch (crate)
            {
                case Loot.CrateCategory.Undefined: return string.Empty;
                case Loot.CrateCategory.Rusty: return StringTableBase<StringTable>.Instance.GetString(ObfuscatedStrings.GetString(1517142878));
                case Loot.CrateCategory.Bronze: return StringTableBase<StringTable>.Instance.GetString(ObfuscatedStrings.GetString(1517142861));
                case Loot.CrateCategory.Silver: return StringTableBase<StringTable>.Instance.GetString(ObfuscatedStrings.GetString(1517142845));
                case Loot.CrateCategory.Gold: return StringTableBase<StringTable>.Instance.GetString(ObfuscatedStrings.GetString(1517142829));
                case Loot.CrateCategory.Diamond: return StringTableBase<StringTable>.Instance.GetString(ObfuscatedStrings.GetString(1517142819));
                case Loot.CrateCategory.Protonium: return StringTableBase<StringTable>.Instance.GetString(ObfuscatedStrings.GetString(1517142796));
                default: return string.Empty;
            }
        }

        internal void UpdateCrateLabels(Loot.CrateCategory showingCrateCategory, Loot.CrateCategory nextCrateCategory)
        {
            currentAwardCrateName.text = CrateCategoryToName(showingCrateCategory);
            nextAwardCrateName.text = CrateCategoryToName(nextCrateCategory);
        }
    }
}
