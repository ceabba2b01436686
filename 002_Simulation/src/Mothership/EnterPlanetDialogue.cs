using Svelto.IoC;
using UnityEngine;

namespace Mothership
{
	internal sealed class EnterPlanetDialogue : MonoBehaviour, IInjectionListener
	{
		public UIButton battleOnlineButton;

		public UIButton rankedModeButton;

		public UIButton teamDeathMatchButton;

		public GameObject[] battleOnlineLocks = new GameObject[0];

		public GameObject[] rankedModeLocks = new GameObject[0];

		public GameObject[] teamDeathMatchLocks = new GameObject[0];

		[Inject]
		internal EnterPlanetDialoguePresenter presenter { private get; set; }

		void IInjectionListener.OnDependenciesInjected()
		{
			presenter.BindDialogue(this);
		}

		public void Show()
		{
			base.gameObject.SetActive(true);
		}

		public void Hide()
		{
			base.gameObject.SetActive(false);
		}

		public bool IsActive()
		{
			return base.gameObject.activeSelf;
		}

		public void SetBattleOnlineAvailability(GameModeAvailabilityState state)
		{
			SetAvailability(battleOnlineButton, battleOnlineLocks, state);
		}

		public void SetRankedModeAvailability(GameModeAvailabilityState state)
		{
			SetAvailability(rankedModeButton, rankedModeLocks, state);
		}

		public void SetTeamDeathMatchAvailability(GameModeAvailabilityState state)
		{
			SetAvailability(teamDeathMatchButton, teamDeathMatchLocks, state);
		}

		private static void SetAvailability(UIButton button, GameObject[] locks, GameModeAvailabilityState state)
		{
			if (button != null)
			{
				button.isEnabled = state == GameModeAvailabilityState.Enabled;
			}
			for (int i = 0; i < locks.Length; i++)
			{
				locks[i].SetActive(i == (int)state);
			}
		}
	}
}
