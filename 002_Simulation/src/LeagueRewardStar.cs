/*
 * Wraps the child Animation of one league reward star. Initialise finds that Animation, and
 * PlayStarAnimation activates the star and plays the clip mapped to a state.
 * GetStarAnimationWaitTime reports that clip's length so the caller can wait for it. Initialise
 * must run before either of the other two.
 */
using UnityEngine;

internal sealed partial class LeagueRewardStar : MonoBehaviour
{
	public void Initialise()
	{
		this._animation = base.GetComponentInChildren<Animation>();
	}

	/// <summary>
	/// Looks up the length of the clip by its configured name. An unrecognised state gives 0.
	/// </summary>
	public float GetStarAnimationWaitTime(LeagueRewardStar.StarAnimationState starAnimation)
	{
		switch (starAnimation)
		{
		case LeagueRewardStar.StarAnimationState.Enter:
			return this._animation[this.starEnterAnimation].length;
		case LeagueRewardStar.StarAnimationState.Awarded:
			return this._animation[this.starAwardedAnimation].length;
		case LeagueRewardStar.StarAnimationState.Lost:
			return this._animation[this.starLostAnimation].length;
		case LeagueRewardStar.StarAnimationState.Exit:
			return this._animation[this.starExitAnimation].length;
		default:
			return 0f;
		}
	}

	/// <summary>
	/// Activates the star first, so a star hidden by Hide becomes visible before its clip starts.
	/// An unrecognised state activates the star without playing anything.
	/// </summary>
	public void PlayStarAnimation(LeagueRewardStar.StarAnimationState starAnimation)
	{
		base.gameObject.SetActive(true);
		switch (starAnimation)
		{
		case LeagueRewardStar.StarAnimationState.Enter:
			this._animation.Play(this.starEnterAnimation);
			break;
		case LeagueRewardStar.StarAnimationState.Awarded:
			this._animation.Play(this.starAwardedAnimation);
			break;
		case LeagueRewardStar.StarAnimationState.Lost:
			this._animation.Play(this.starLostAnimation);
			break;
		case LeagueRewardStar.StarAnimationState.Exit:
			this._animation.Play(this.starExitAnimation);
			break;
		}
	}

	public bool IsShown()
	{
		return base.gameObject.activeSelf;
	}

	public void Hide()
	{
		base.gameObject.SetActive(false);
	}

	/// <summary>
	/// All four names default to Idle, so unless they are set in the inspector, every state plays
	/// the same clip.
	/// </summary>
	public string starEnterAnimation = "Idle";

	public string starAwardedAnimation = "Idle";

	public string starLostAnimation = "Idle";

	public string starExitAnimation = "Idle";

	private Animation _animation;
}
