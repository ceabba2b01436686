using Svelto.IoC;
using UnityEngine;

internal sealed class TeamDeathmatchStatsView : MonoBehaviour, IInjectionListener
{
	public UILabel friendlyScoreLabel;

	public UILabel enemyScoreLabel;

	public UISprite friendlyBar;

	public UISprite enemyBar;

	public UILabel killLimitLabel;

	public GameObject nextTeamWinsObject;

	private int _killLimit;

	[Inject]
	internal TeamDeathmatchStatsPresenter presenter { private get; set; }

	void IInjectionListener.OnDependenciesInjected()
	{
		presenter.SetStatsView(this);
	}

	public void SetKillLimit(int killLimit)
	{
		_killLimit = killLimit;
		killLimitLabel.text = killLimit.ToString();
	}

	public void UpdateStats(bool isLocalTeam, int score)
	{
		UILabel label = (!isLocalTeam) ? enemyScoreLabel : friendlyScoreLabel;
		UISprite bar = (!isLocalTeam) ? enemyBar : friendlyBar;
		label.text = score.ToString();
		if (_killLimit > 0)
		{
			bar.fillAmount = Mathf.Clamp01((float)score / (float)_killLimit);
		}
	}

	public void SetNextTeamWins()
	{
		nextTeamWinsObject.SetActive(true);
	}

	public void Hide()
	{
		base.gameObject.SetActive(false);
	}
}
