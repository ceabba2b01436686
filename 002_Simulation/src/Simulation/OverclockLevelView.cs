/*
 * Animates an overclock bar as two fills, each driven by its own DampedFollower and stepped once
 * per frame. The highlight moves quickly toward the target, and the foreground follows after a
 * delay at a slower pace. The injected presenter pushes progress through UpdateClockCycles and
 * level changes through LevelUp or Reset. Update then walks a state machine: LevelUp fills the
 * highlight, LevelUpReset drains both fills to empty, and the view returns to Ready. The view also
 * pops an awarded clock-cycles label, plays auto-regen animations, and toggles the mode panels and
 * the timer.
 */
namespace Simulation
{
	using Fabric;
	using Simulation;
	using Svelto.ES.Legacy;
	using Svelto.IoC;
	using UnityEngine;

	partial class OverclockLevelView : MonoBehaviour, IComponent, IRegenView 
	{
		public UISprite overclockerBarForeground;
		public UISprite overclockerBarHighlight;
		public UILabel overclockLevelLabel;
		public UILabel awardedclockCyclesLabel;
		public string awardedclockCyclesAnimationName;
		public string levelUpAnimationName;
		public string levelUpSoundName = "play_sfx_levelUp";
		public float overclockForegroundSpeedInSeconds = 5f;
		public float overclockHighlightSpeedInSeconds = 1f;
		public float overclockForegroundDelaySeconds = 2f;
		public string autoRegenHealthAnimationNamePt2 = "AutoRegenHealth_part2";
		public string autoRegenHealthAnimationNamePt1 = "AutoRegenHealth_part1";
		public GameObject classicModeGui;
		public GameObject normalModeGui;
		public GameObject cray;
		public GameObject timer;
		public UILabel timerLabel;

		private float _responsiveness = 35f;
		private OverclockerAnimationState _overclockerAnimationState;
		private float _foregroundStartUpdatetime = -1;
		private float _overclockerAdvancementDesiredPercentage;
		private float _overclockerHighlightMaxSpeed;
		private float _overclockerForegroundMaxSpeed;
		private DampedFollower _overclockerForegroundValueFollower;
		private DampedFollower _overclockerHighlightValueFollower;
		private float _time;
		/// <summary>
		/// Both values come from the sprites' starting fills in Start. The highlight's starting
		/// fill is the empty level, and the foreground always sits this offset above the highlight;
		/// starting fills of 0.1 and 0.12 give a minimum of 0.1 and an offset of 0.02.
		/// </summary>
		private float _overclockerBarMinFillAmount;
		private float _overclockerforegroundOffset;
		private Animation _overclockerAnimation;
		private int _awardedClockCyclesEvent = -1;
		private string _awardedClockcyclesLabelInitialValue;
		private string _levelId; 

		[Inject]
		internal OverclockLevelPresenter2 overclockLevelPresenter { private get; set; }

		private void Start()
		{
			_awardedClockcyclesLabelInitialValue = awardedclockCyclesLabel.text;

			_overclockerAnimation = GetComponent<Animation>();
			_overclockerForegroundMaxSpeed = 1f / overclockForegroundSpeedInSeconds;
			_overclockerHighlightMaxSpeed = 1f / overclockHighlightSpeedInSeconds;
			_overclockerBarMinFillAmount = overclockerBarHighlight.fillAmount;
			_overclockerforegroundOffset = overclockerBarForeground.fillAmount - overclockerBarHighlight.fillAmount;

			_overclockerForegroundValueFollower = new DampedFollower(_responsiveness, _overclockerForegroundMaxSpeed);
			_overclockerHighlightValueFollower = new DampedFollower(_responsiveness, _overclockerHighlightMaxSpeed);

			// Registered last, once the followers exist, because LevelUp and Reset call into them.
			overclockLevelPresenter.RegisterView(this);
		}

		void OnDestroy()
		{
			overclockLevelPresenter.UnregisterView(this);
		}

		private void Update()
		{
			float dt = Time.deltaTime;
			// _time is the view's own clock for the foreground delays. Awarded popups are handled
			// only in Ready, so they wait out any level-up.
			_time += dt;

			switch (_overclockerAnimationState)
			{
				case OverclockerAnimationState.Ready:
					UpdateOverclockerReadyState(dt);
					UpdateAwardedClockCyclesEvents();
					break;
				case OverclockerAnimationState.LevelUpReset:
					UpdateOverclockerLevelUpResetState(dt);
					break;
				case OverclockerAnimationState.LevelUp:
					UpdateOverclockerLevelingUpState(dt);
					break;
			}
		}

		public void UpdateClockCycles(int clockcycles, float overclockValue)
		{
			_overclockerAdvancementDesiredPercentage = overclockValue;

			// Every 100 cycles make one popup unit, rounded, so 340 gives 3. The -1 "none" marker
			// is cleared to 0 first, so units add up from zero until the popup shows them.
			int _awardedClockCyclesLocalEvent = Mathf.RoundToInt((float)clockcycles / 100);

			if (_awardedClockCyclesEvent < 0)
			{
				_awardedClockCyclesEvent = 0;
			}

			_awardedClockCyclesEvent += _awardedClockCyclesLocalEvent;

			// Only the first update in Ready sets the delay; later updates before the foreground
			// catches up do not push it back.
			if (_overclockerAnimationState == OverclockerAnimationState.Ready && _foregroundStartUpdatetime < 0)
			{
				_foregroundStartUpdatetime = _time + overclockForegroundDelaySeconds;
			}
		}

		public void LevelUp(uint level)
		{
			// A zero target keeps the bar empty in Ready after the level-up; during the level-up
			// both followers run at the fast highlight speed.
			_overclockerAdvancementDesiredPercentage = 0;

			_levelId = level.ToString();

			_overclockerForegroundValueFollower.SetMaxSpeed(_overclockerHighlightMaxSpeed);
			_overclockerHighlightValueFollower.SetMaxSpeed(_overclockerHighlightMaxSpeed);
			_overclockerAnimationState = OverclockerAnimationState.LevelUp;

			_foregroundStartUpdatetime = _time + overclockForegroundDelaySeconds;
		}

		public void Reset(uint level)
		{
			LevelUp(level);

			awardedclockCyclesLabel.gameObject.SetActive(false);
		}

		private void UpdateAwardedClockCyclesEvents()
		{
			// A new popup waits for the previous animation to finish. It shows the label's initial
			// text followed by the summed units, then resets the sum to -1.
			if (_awardedClockCyclesEvent > 0 && !_overclockerAnimation.IsPlaying(awardedclockCyclesAnimationName))
			{
				awardedclockCyclesLabel.gameObject.SetActive(true);

				awardedclockCyclesLabel.text = _awardedClockcyclesLabelInitialValue + _awardedClockCyclesEvent.ToString();
				_overclockerAnimation.Play(awardedclockCyclesAnimationName);
				_awardedClockCyclesEvent = -1;
			}
		}

		private void UpdateOverclockerLevelingUpState(float dt)
		{
			float value;
			bool isFollowerComplete;

			isFollowerComplete = _overclockerHighlightValueFollower.Step(dt, overclockerBarHighlight.fillAmount, 1, out value);
			overclockerBarHighlight.fillAmount = value;

			// The 0.001 tolerance also ends the fill once the highlight is effectively full. The
			// sound then plays, the new level shows, and the highlight is slowed to foreground
			// speed so it drains in LevelUpReset.
			if (isFollowerComplete || Mathf.Abs(overclockerBarHighlight.fillAmount - 1F) < 0.001)
			{
				EventManager.Instance.PostEvent(levelUpSoundName, EventAction.PlaySound);
				overclockLevelLabel.text = _levelId.ToString();
				_overclockerAnimation.Blend(levelUpAnimationName, 1f, 0f);
				_overclockerHighlightValueFollower.Reset();
				_overclockerHighlightValueFollower.SetMaxSpeed(_overclockerForegroundMaxSpeed);
				_overclockerAnimationState = OverclockerAnimationState.LevelUpReset;
				_foregroundStartUpdatetime = _time + overclockForegroundDelaySeconds;
			}

			// Meanwhile the foreground already heads to its empty level, minimum plus offset, at
			// the fast speed set in LevelUp.
			isFollowerComplete = _overclockerForegroundValueFollower.Step(dt, overclockerBarForeground.fillAmount, _overclockerBarMinFillAmount + _overclockerforegroundOffset, out value);
			overclockerBarForeground.fillAmount = value;
		}

		private void UpdateOverclockerLevelUpResetState(float dt)
		{
			float value;
			var isFollowerComplete = _overclockerForegroundValueFollower.Step(dt, overclockerBarForeground.fillAmount, _overclockerBarMinFillAmount + _overclockerforegroundOffset, out value);
			overclockerBarForeground.fillAmount = value;

			// isFollowerComplete is overwritten here, so only the highlight's arrival, together
			// with the end of the level-up animation, returns the view to Ready with its normal
			// speeds.
			isFollowerComplete = _overclockerHighlightValueFollower.Step(dt, overclockerBarHighlight.fillAmount, _overclockerBarMinFillAmount, out value);
			overclockerBarHighlight.fillAmount = value;

			if (isFollowerComplete && !_overclockerAnimation.IsPlaying(levelUpAnimationName))
			{
				_overclockerForegroundValueFollower.Reset();
				_overclockerHighlightValueFollower.Reset();
				_overclockerForegroundValueFollower.SetMaxSpeed(_overclockerForegroundMaxSpeed);
				_overclockerHighlightValueFollower.SetMaxSpeed(_overclockerHighlightMaxSpeed);

				_overclockerAnimationState = OverclockerAnimationState.Ready;
			}
		}

		private void UpdateOverclockerReadyState(float dt)
		{
			float value;
			// Maps progress 0..1 onto the bar's usable range; with a minimum of 0.1, a progress of
			// 0.5 gives 0.5 × 0.9 + 0.1 = 0.55.
			float fillAmount = _overclockerAdvancementDesiredPercentage * (1 - _overclockerBarMinFillAmount) + _overclockerBarMinFillAmount;
			var isFollowerComplete = _overclockerHighlightValueFollower.Step(dt, overclockerBarHighlight.fillAmount, fillAmount, out value);
			overclockerBarHighlight.fillAmount = value;

			// The foreground moves only once a start time is scheduled and reached. It clears that
			// time to -1 on arrival so the next UpdateClockCycles can schedule a new delay.
			if (_time >= _foregroundStartUpdatetime && _foregroundStartUpdatetime > 0)
			{
				isFollowerComplete = _overclockerForegroundValueFollower.Step(dt, overclockerBarForeground.fillAmount, fillAmount + _overclockerforegroundOffset, out value);
				overclockerBarForeground.fillAmount = value;

				if (isFollowerComplete)
				{
					_foregroundStartUpdatetime = -1;
				}
			}
		}

		public void SwitchToNotActiveMode()
		{
			classicModeGui.SetActive(true);
			normalModeGui.SetActive(false);
		}

		public void SwitchToActiveMode()
		{
			classicModeGui.SetActive(false);
			normalModeGui.SetActive(true);
		}

		public void PlaySecondAutoRegenAnimation()
		{
			var state = _overclockerAnimation[autoRegenHealthAnimationNamePt2];
			// Loops the second regen animation from its start at normal speed;
			// StopSecondAutoRegenAnimation clears the loop and reverses the speed.
			state.wrapMode = WrapMode.Loop;
			state.time = 0;
			state.speed = 1;
			_overclockerAnimation.Play(autoRegenHealthAnimationNamePt2);
		}

		public void StopSecondAutoRegenAnimation()
		{
			var state = _overclockerAnimation[autoRegenHealthAnimationNamePt2];
			state.wrapMode = WrapMode.Default;
			state.time = state.length;
			state.speed = -1;
			_overclockerAnimation.Play(autoRegenHealthAnimationNamePt2);
		}

		public void PlayFirstAutoRegenAnimation()
		{
			_overclockerAnimation.Play(autoRegenHealthAnimationNamePt1);
		}

		public void SetTimerLabel(int value, bool show)
		{
			// The timer and cray objects are never shown together, and the label text changes only
			// while the timer is shown.
			timer.SetActive(show);
			cray.SetActive(!show);

			if (show)
				timerLabel.text = value.ToString();
		}
	}
}
