/*
 * Drives the league results screen as a chain of timed steps. Each public Play method posts a
 * Fabric sound event and starts a clip on the screen's Animation. It then starts a coroutine that
 * waits for the clip's length, clears the playing flag and calls the caller's callback. The
 * presenter sequences the entry, old league, new league, stars and exit by passing the next step
 * as that callback. Start builds one star per star anchor and then deactivates the screen.
 * Disabling the screen stops pending coroutines.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Fabric;
using Svelto.Factories;
using Svelto.IoC;
using Svelto.Tasks;
using UnityEngine;

internal sealed partial class LeagueRewardsScreen : MonoBehaviour, IInjectionListener
{
	[Inject]
	internal LeagueRewardsPresenter rewardController
	{
		private get
		{
			return this._rewardController;
		}
		set
		{
			this._rewardController = value;
		}
	}

	[Inject]
	internal IGameObjectFactory gameObjectFactory
	{
		get
		{
			return this._gameObjectFactory;
		}
		set
		{
			this._gameObjectFactory = value;
		}
	}

	/// <summary>
	/// Hands this screen to the presenter once injection completes. rewardController must be set by
	/// then.
	/// </summary>
	void IInjectionListener.OnDependenciesInjected()
	{
		this.rewardController.SetScreen(this);
	}

	/// <summary>
	/// _animation must be fetched before any Play call. The stars are built while the object is
	/// still active. The screen then stays hidden until PlayEntryAnimation reactivates it, and the
	/// trend label starts blank.
	/// </summary>
	private void Start()
	{
		this._animation = base.GetComponent<Animation>();
		this.CreateStars();
		base.gameObject.SetActive(false);
		this.eloChangeLabel.text = string.Empty;
	}

	/// <summary>
	/// Any callback still waiting on an animation is dropped when the screen is hidden, so the
	/// presenter's sequence halts instead of resuming later.
	/// </summary>
	private void OnDisable()
	{
		base.StopAllCoroutines();
	}

	public bool IsActive()
	{
		return this._isActive;
	}

	/// <summary>
	/// Chooses a clip by comparing deltaElo against a dead zone of plus or minus
	/// noAnimationThreshold. With the default of 0.01, a delta of -0.5 plays the decrease clip and
	/// waits its length before calling trendAction. A delta of 0.005 plays nothing and calls
	/// trendAction at once.
	/// </summary>
	public void showTrend(float deltaElo, Action trendAction)
	{
		float num = 0f;
		if (deltaElo < -this.noAnimationThreshold)
		{
			num = this.eloTrendAnimation[this.eloTrendAnimationDecrease].length;
			this.eloTrendAnimation.Play(this.eloTrendAnimationDecrease);
			EventManager.Instance.PostEvent("Throne_Elo_Down", EventAction.PlaySound);
		}
		else if (deltaElo > this.noAnimationThreshold)
		{
			num = this.eloTrendAnimation[this.eloTrendAnimationIncrease].length;
			this.eloTrendAnimation.Play(this.eloTrendAnimationIncrease);
			EventManager.Instance.PostEvent("Throne_Elo_Up", EventAction.PlaySound);
		}
		// num stays zero inside the dead zone, and the callback then runs synchronously, before
		// showTrend returns.
		if (num > 0f)
		{
			base.StartCoroutine(this.WaitForAnyAnimToFinish(num, trendAction));
		}
		else
		{
			trendAction();
		}
	}

	/// <summary>
	/// Sets the label's colour and localized text for each trend. Small and Big share the up
	/// colour, and NSmall and NBig share the down colour. Any other value leaves the label
	/// unchanged.
	/// </summary>
	public void SetTrendText(LeagueRewardsScreen.EloTrend text)
	{
		switch (text)
		{
		case LeagueRewardsScreen.EloTrend.NoChange:
			this.eloChangeLabel.color = this.eloNoChangeTextColour;
			this.eloChangeLabel.text = StringTableBase<StringTable>.Instance.GetString("STR_NO_ELO_CHANGE");
			break;
		case LeagueRewardsScreen.EloTrend.Small:
			this.eloChangeLabel.color = this.eloUpTextColour;
			this.eloChangeLabel.text = StringTableBase<StringTable>.Instance.GetString("STR_ELO_CHANGE_UP");
			break;
		case LeagueRewardsScreen.EloTrend.NSmall:
			this.eloChangeLabel.color = this.eloDownTextColour;
			this.eloChangeLabel.text = StringTableBase<StringTable>.Instance.GetString("STR_ELO_CHANGE_DOWN");
			break;
		case LeagueRewardsScreen.EloTrend.Big:
			this.eloChangeLabel.color = this.eloUpTextColour;
			this.eloChangeLabel.text = StringTableBase<StringTable>.Instance.GetString("STR_ELO_CHANGE_UP_HUGE");
			break;
		case LeagueRewardsScreen.EloTrend.NBig:
			this.eloChangeLabel.color = this.eloDownTextColour;
			this.eloChangeLabel.text = StringTableBase<StringTable>.Instance.GetString("STR_ELO_CHANGE_DOWN_HUGE");
			break;
		}
	}

	/// <summary>
	/// Builds one star from the LeagueRewardsStarBlank prefab under each star anchor, in anchor
	/// order, so dynamicStars[i] belongs to panelsStarPositions[i]. gameObjectFactory must already
	/// be injected.
	/// </summary>
	private void CreateStars()
	{
		for (int i = 0; i < this.panelsStarPositions.Length; i++)
		{
			GameObject gameObject = this.gameObjectFactory.Build("LeagueRewardsStarBlank");
			LeagueRewardStar component = gameObject.GetComponent<LeagueRewardStar>();
			component.Initialise();
			gameObject.transform.parent = this.panelsStarPositions[i].transform;
			gameObject.SetActive(true);
			this.dynamicStars.Add(component);
		}
	}

	/// <summary>
	/// Reactivates the screen, posts the sound for the transition kind and plays the enter clip.
	/// bonusEntryAction runs after the clip's length. _isActive is set immediately, before the clip
	/// ends.
	/// </summary>
	public void PlayEntryAnimation(LeagueRewardsScreen.TransitionKind leagueTransition, Action bonusEntryAction)
	{
		base.gameObject.SetActive(true);
		switch (leagueTransition)
		{
		case LeagueRewardsScreen.TransitionKind.Promotion:
			EventManager.Instance.PostEvent("Throne_League_Upgrade", EventAction.PlaySound);
			break;
		case LeagueRewardsScreen.TransitionKind.Demotion:
			EventManager.Instance.PostEvent("Throne_League_Downgrade", EventAction.PlaySound);
			break;
		case LeagueRewardsScreen.TransitionKind.NoChange:
			EventManager.Instance.PostEvent("Throne_League_Start", EventAction.PlaySound);
			break;
		}
		this._animationPlaying = true;
		this._animation.Play(this.enterAnimationName);
		base.StartCoroutine(this.WaitForAnyAnimToFinish(this._animation[this.enterAnimationName].length, bonusEntryAction));
		this._isActive = true;
	}

	/// <summary>
	/// starIndex indexes dynamicStars, so it must be below panelsStarPositions.Length. Awarded and
	/// Lost have their own sounds, while every other state posts the appear sound. The wait uses
	/// the star's own clip length, which is 0 for an unknown state.
	/// </summary>
	public void PlayStarAnimation(int starIndex, Action bonusEntryAction, LeagueRewardStar.StarAnimationState starAnimationState)
	{
		this._animationPlaying = true;
		if (starAnimationState == LeagueRewardStar.StarAnimationState.Awarded)
		{
			EventManager.Instance.PostEvent("Throne_League_Star_Earned", EventAction.PlaySound);
		}
		else if (starAnimationState == LeagueRewardStar.StarAnimationState.Lost)
		{
			EventManager.Instance.PostEvent("Throne_League_Star_Lost", EventAction.PlaySound);
		}
		else
		{
			EventManager.Instance.PostEvent("Throne_League_Star_Appear", EventAction.PlaySound);
		}
		this.dynamicStars[starIndex].PlayStarAnimation(starAnimationState);
		base.StartCoroutine(this.WaitForAnyAnimToFinish(this.dynamicStars[starIndex].GetStarAnimationWaitTime(starAnimationState), bonusEntryAction));
	}

	/// <summary>
	/// Stops whatever the screen Animation is playing before the exit clip starts. Wait coroutines
	/// that are already running are not stopped and still fire their callbacks. _isActive stays
	/// true until Hide is called.
	/// </summary>
	public void PlayExitAnimation(LeagueRewardsScreen.TransitionKind leagueTransition, Action bonusEntryAction)
	{
		this._animation.Stop();
		switch (leagueTransition)
		{
		case LeagueRewardsScreen.TransitionKind.Promotion:
			EventManager.Instance.PostEvent("Throne_League_Upgrade_Finished", EventAction.PlaySound);
			break;
		case LeagueRewardsScreen.TransitionKind.Demotion:
			EventManager.Instance.PostEvent("Throne_League_Downgrade_Finished", EventAction.PlaySound);
			break;
		case LeagueRewardsScreen.TransitionKind.NoChange:
			EventManager.Instance.PostEvent("Throne_League_Finished", EventAction.PlaySound);
			break;
		}
		this._animationPlaying = true;
		this._animation.Play(this.exitAnimationName);
		base.StartCoroutine(this.WaitForAnyAnimToFinish(this._animation[this.exitAnimationName].length, bonusEntryAction));
	}

	/// <summary>
	/// Shared by all timed steps: it waits the given number of seconds, clears _animationPlaying
	/// and invokes callback, which must not be null. When waits overlap, each one clears the flag
	/// as it finishes.
	/// </summary>
	private IEnumerator WaitForAnyAnimToFinish(float time, Action callback)
	{
		yield return new WaitForSecondsEnumerator(time);
		this._animationPlaying = false;
		callback();
		yield break;
	}

	/// <summary>
	/// Deactivating the object fires OnDisable, which stops any pending wait so that its callback
	/// never runs.
	/// </summary>
	public void Hide()
	{
		base.gameObject.SetActive(false);
		this._isActive = false;
	}

	/// <summary>
	/// Assumes leagueNameLabels is at least as long as panelsLeagues, and that dynamicStars holds
	/// one star per anchor, which CreateStars guarantees after Start. Unlike Hide, this leaves the
	/// screen itself active.
	/// </summary>
	public void HideEverything()
	{
		for (int i = 0; i < this.panelsLeagues.Length; i++)
		{
			this.panelsLeagues[i].SetActive(false);
			this.leagueNameLabels[i].SetActive(false);
		}
		for (int j = 0; j < this.panelsStarPositions.Length; j++)
		{
			this.dynamicStars[j].Hide();
		}
	}

	/// <summary>
	/// Shows the old league's panel and label before its appear clip plays. exitAction runs once
	/// the clip's length has passed.
	/// </summary>
	public void PlayAnimationPreviousLeagueIn(int oldLeagueIndex, Action exitAction)
	{
		EventManager.Instance.PostEvent("Throne_League_Last_Appear", EventAction.PlaySound);
		this.SetLeagueVisibleState(oldLeagueIndex, true);
		this._animationPlaying = true;
		this._animation.Play(this.previousLeagueAppearAnim);
		base.StartCoroutine(this.WaitForAnyAnimToFinish(this._animation[this.previousLeagueAppearAnim].length, exitAction));
	}

	/// <summary>
	/// Shows the league at leagueIndex and plays the good appear clip. The panel stays visible
	/// afterwards, unlike the disappear steps.
	/// </summary>
	public void PlayAnimationNextLeagueInGood(int leagueIndex, Action bonusEntryAction)
	{
		EventManager.Instance.PostEvent("Throne_League_Current_GoodAppear", EventAction.PlaySound);
		this.SetLeagueVisibleState(leagueIndex, true);
		this._animationPlaying = true;
		this._animation.Play(this.nextLeagueAppearGoodAnim);
		base.StartCoroutine(this.WaitForAnyAnimToFinish(this._animation[this.nextLeagueAppearGoodAnim].length, bonusEntryAction));
	}

	/// <summary>
	/// Same as the good variant apart from the sound event and the clip.
	/// </summary>
	public void PlayAnimationNextLeagueInBad(int leagueIndex, Action bonusEntryAction)
	{
		EventManager.Instance.PostEvent("Throne_League_Current_BadAppear", EventAction.PlaySound);
		this.SetLeagueVisibleState(leagueIndex, true);
		this._animationPlaying = true;
		this._animation.Play(this.nextLeagueAppearBadAnim);
		base.StartCoroutine(this.WaitForAnyAnimToFinish(this._animation[this.nextLeagueAppearBadAnim].length, bonusEntryAction));
	}

	public void PlayAnimationPreviousLeagueOutGood(int leagueIndex, Action exitAction)
	{
		EventManager.Instance.PostEvent("Throne_League_Last_GoodDisappear", EventAction.PlaySound);
		this.SetVisibilityAndPlay(leagueIndex, this.previousLeagueDisappearGoodAnim, exitAction);
	}

	/// <summary>
	/// This posts the same sound event as the good variant; only the clip differs.
	/// </summary>
	public void PlayAnimationPreviousLeagueOutBad(int leagueIndex, Action exitAction)
	{
		EventManager.Instance.PostEvent("Throne_League_Last_GoodDisappear", EventAction.PlaySound);
		this.SetVisibilityAndPlay(leagueIndex, this.previousLeagueDisappearBadAnim, exitAction);
	}

	/// <summary>
	/// Shows the league first so the disappear clip has something visible to animate. The paired
	/// coroutine hides the league again afterwards.
	/// </summary>
	private void SetVisibilityAndPlay(int oldLeagueIndex, string animName, Action exitAction)
	{
		this.SetLeagueVisibleState(oldLeagueIndex, true);
		this._animationPlaying = true;
		this._animation.Play(animName);
		base.StartCoroutine(this.WaitForLeagueOutAnimToFinish(this._animation[animName].length, oldLeagueIndex, exitAction));
	}

	/// <summary>
	/// Hides the league before invoking callback, so the next step finds it already gone.
	/// </summary>
	private IEnumerator WaitForLeagueOutAnimToFinish(float time, int leagueIndex, Action callback)
	{
		yield return new WaitForSecondsEnumerator(time);
		this._animationPlaying = false;
		this.SetLeagueVisibleState(leagueIndex, false);
		callback();
		yield break;
	}

	/// <summary>
	/// leagueIndex indexes both arrays in parallel, so panelsLeagues and leagueNameLabels must keep
	/// the same length and order.
	/// </summary>
	private void SetLeagueVisibleState(int leagueIndex, bool state)
	{
		this.panelsLeagues[leagueIndex].SetActive(state);
		this.leagueNameLabels[leagueIndex].SetActive(state);
	}

	public UILabel DebugPrevStars;

	public UILabel DebugPrevLeague;

	public UILabel DebugNextStars;

	public UILabel DebugNextLeague;

	public UILabel DebugELODelta;

	public UILabel eloChangeLabel;

	public Animation eloTrendAnimation;

	public string enterAnimationName = "LeagueRewardsEnter";

	public string exitAnimationName = "LeagueRewardsExit";

	public string previousLeagueAppearAnim = "LastLeague_Appear";

	public string previousLeagueDisappearGoodAnim = "LastLeague_DisappearGood";

	public string previousLeagueDisappearBadAnim = "LastLeague_DisappearBad";

	public string nextLeagueAppearGoodAnim = "CurrentLeague_AppearGood";

	public string nextLeagueAppearBadAnim = "CurrentLeague_AppearBad";

	public string nextLeagueDisappearAnim = "CurrentLeague_Disappear";

	public string eloTrendAnimationLargeDecrease = "Elo_Decrease_Large";

	public string eloTrendAnimationLargeIncrease = "Elo_Increase_Large";

	public string eloTrendAnimationDecrease = "Elo_Decrease";

	public string eloTrendAnimationNeutral = "Elo_HasNotChanged";

	public string eloTrendAnimationIncrease = "Elo_Increase";

	/// <summary>
	/// Half-width of the dead zone in showTrend. Deltas within it play no clip.
	/// </summary>
	public float noAnimationThreshold = 0.01f;

	public GameObject[] leagueNameLabels;

	public GameObject[] panelsLeagues;

	/// <summary>
	/// One anchor per star. The length of this array sets how many stars CreateStars builds.
	/// </summary>
	public GameObject[] panelsStarPositions;

	public Color eloDownTextColour;

	public Color eloUpTextColour;

	public Color eloNoChangeTextColour;

	private Animation _animation;

	private bool _isActive;

	/// <summary>
	/// Set when any timed step starts and cleared when its wait ends.
	/// </summary>
	private bool _animationPlaying;

	/// <summary>
	/// Filled by CreateStars in anchor order, and indexed by starIndex and by HideEverything.
	/// </summary>
	private List<LeagueRewardStar> dynamicStars = new List<LeagueRewardStar>();

	private LeagueRewardsPresenter _rewardController;

	private IGameObjectFactory _gameObjectFactory;
}
