using Svelto.IoC;
using UnityEngine;

namespace Simulation.Pit
{
	internal sealed class PitModeHudView : MonoBehaviour
	{
		public GameObject hudRoot;

		public UILabel leaderNameLabel;

		public UILabel leaderScoreLabel;

		public GameObject leaderLocalHighlight;

		public GameObject sideSlot1;

		public UILabel sideSlot1NameLabel;

		public UILabel sideSlot1ScoreLabel;

		public GameObject sideSlot1LocalHighlight;

		public GameObject sideSlot2;

		public UILabel sideSlot2NameLabel;

		public UILabel sideSlot2ScoreLabel;

		public GameObject sideSlot2LocalHighlight;

		public GameObject ownStatsRoot;

		public UILabel ownRankLabel;

		public UILabel ownScoreLabel;

		public UILabel ownStreakLabel;

		public UILabel notificationLabel;

		public GameObject notificationHighlight;

		public UILabel streakLabel;

		public UILabel streakTextLabel;

		public Animation streakAnimation;

		[Inject]
		internal PitLeaderboardPresenter presenter { private get; set; }

		private void Start()
		{
			presenter.SetHud(this);
		}

		private void OnDestroy()
		{
			presenter.ClearHud(this);
		}

		public void ShowHud()
		{
			hudRoot.SetActive(true);
		}

		public void ClearStats()
		{
			SetSlot(leaderNameLabel, leaderScoreLabel, leaderLocalHighlight, string.Empty, 0u, false);
			ResetSideLeaderboardSlot1();
			ownStatsRoot.SetActive(false);
		}

		public void DisplayLeader(dof stats, bool isLocalPlayer)
		{
			SetSlot(leaderNameLabel, leaderScoreLabel, leaderLocalHighlight, stats.akzo, stats.akzp, isLocalPlayer);
		}

		public void DisplaySideLeaderboardSlot1(dof stats, bool isLocalPlayer)
		{
			sideSlot1.SetActive(true);
			SetSlot(sideSlot1NameLabel, sideSlot1ScoreLabel, sideSlot1LocalHighlight, stats.akzo, stats.akzp, isLocalPlayer);
		}

		public void DisplaySideLeaderboardSlot2(dof stats, bool isLocalPlayer)
		{
			sideSlot2.SetActive(true);
			SetSlot(sideSlot2NameLabel, sideSlot2ScoreLabel, sideSlot2LocalHighlight, stats.akzo, stats.akzp, isLocalPlayer);
		}

		public void ResetSideLeaderboardSlot1()
		{
			sideSlot1.SetActive(false);
			ResetSideLeaderboardSlot2();
		}

		public void ResetSideLeaderboardSlot2()
		{
			sideSlot2.SetActive(false);
		}

		public void DisplayOwnStats(bool isLeader, int rank, dof stats)
		{
			ownStatsRoot.SetActive(!isLeader);
			ownRankLabel.text = rank.ToString();
			ownScoreLabel.text = stats.akzp.ToString();
			ownStreakLabel.text = stats.akzq.ToString();
		}

		public void ShowNotification(string text, uint value, bool highlight)
		{
			notificationLabel.text = (value == 0u) ? text : (text + " " + value);
			notificationLabel.gameObject.SetActive(true);
			if (notificationHighlight != null)
			{
				notificationHighlight.SetActive(highlight);
			}
		}

		public void ShowStreakAnim(uint streak)
		{
			streakLabel.text = streak.ToString();
			streakLabel.gameObject.SetActive(true);
			if (streakAnimation != null)
			{
				streakAnimation.Play();
			}
		}

		public void ShowStreakTextAnim(uint streak, bool isLocalPlayer, string playerName)
		{
			streakTextLabel.text = playerName;
			streakTextLabel.gameObject.SetActive(!isLocalPlayer);
			ShowStreakAnim(streak);
		}

		public void StreakLost()
		{
			streakLabel.gameObject.SetActive(false);
			streakTextLabel.gameObject.SetActive(false);
		}

		private static void SetSlot(UILabel nameLabel, UILabel scoreLabel, GameObject localHighlight, string playerName, uint score, bool isLocalPlayer)
		{
			nameLabel.text = playerName;
			scoreLabel.text = score.ToString();
			if (localHighlight != null)
			{
				localHighlight.SetActive(isLocalPlayer);
			}
		}
	}
}
