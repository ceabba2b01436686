/*
 * Shows the current-streak title while a Pit match runs and swaps to the best-streak title when it
 * ends, alongside the base layout's own handling.
 */
namespace Simulation.Pit
{
	using UnityEngine;

	class BattleStatsPlayerLayoutPit : BattleStatsPlayerLayout
	{
		public GameObject currentStreakTitle;
		public GameObject bestStreakTitle;

		protected override void OnGameStart()
		{
			base.OnGameStart();

			currentStreakTitle.SetActive(true);
			bestStreakTitle.SetActive(false);
		}

		public override void GameEnded()
		{
			currentStreakTitle.SetActive(false);
			bestStreakTitle.SetActive(true);

			base.GameEnded();
		}
	}
}
