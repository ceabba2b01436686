using Svelto.IoC;
using UnityEngine;

namespace Simulation
{
	internal sealed class TeamBaseStatsView : MonoBehaviour, IInjectionListener
	{
		public UISprite friendlyBar;

		public UISprite enemyBar;

		[Inject]
		internal TeamStatsPresenter presenter { private get; set; }

		void IInjectionListener.OnDependenciesInjected()
		{
			presenter.SetTeamStatsView(this);
		}

		public void UpdateStats(bool isLocalTeam, float value)
		{
			UISprite bar = (!isLocalTeam) ? enemyBar : friendlyBar;
			bar.fillAmount = Mathf.Clamp01(value);
		}

		public void Hide()
		{
			base.gameObject.SetActive(false);
		}
	}
}
