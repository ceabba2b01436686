/*
 * Shows a battle HUD's base and tower health bars, upgrade markers and label texts, all driven by
 * an injected BattleStatsPresenter2. After injection it sizes one HealthBarTweener array per
 * target type and hands itself to the presenter. The presenter then registers bases and towers and
 * pushes health changes. Each tweener turns a change into a HOTween sequence on its sprites and
 * queues any changes that arrive while that sequence plays. On destroy all running sequences are
 * killed before the presenter is told to reattach.
 */
namespace Simulation
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using Holoville.HOTween;
	using Holoville.HOTween.Core;
	using Simulation.Hardware.Weapons;
	using Svelto.IoC;
	using UnityEngine;

	class NormalModeBattleStatsView : MonoBehaviour, IInjectionListener
	{
		void IInjectionListener.OnDependenciesInjected()
		{
			// Two base slots are indexed by the towerUnit given to RegisterBase and
			// UpdateBaseHealth, and the tower slots match TowerHexagons one to one. Initialize
			// runs after both arrays exist, so the presenter can register into them straight away.
			tweeners.Add(TargetType.TeamBase, new HealthBarTweener[2]);
			tweeners.Add(TargetType.FusionTower, new HealthBarTweener[TowerHexagons.Length]);
			presenter.Initialize(this);
		}

		[Inject]
		internal BattleStatsPresenter2 presenter { private get; set; }

		sealed class HealthBarTweener
		{
			Sequence progressTweener;
			readonly UISprite _foreground;
			readonly UISprite _background;
			bool pendingUpdate;
			float pendingHealth;

			public HealthBarTweener(UISprite foreground, UISprite background)
			{
				_foreground = foreground;
				_background = background;
			}

			/// <summary>
			/// progress is a change added to the current fill, not a target. Changes that arrive
			/// while a sequence runs are summed and played as one step when it completes. For
			/// example, at fill 1 a change of -0.2 starts a tween to 0.8; -0.1 and -0.05 arriving
			/// meanwhile become one later step of -0.15, to about 0.65.
			/// </summary>
			public void AnimateFillTo(float progress)
			{
				if (pendingUpdate)
					pendingHealth += progress;
				else
					InternalUpdateProgress(progress);
			}

			void InternalUpdateProgress(float progress)
			{
				pendingUpdate = true;
				pendingHealth = 0;
				_UpdateProgress(progress);
			}

			void _UpdateProgress(float progress)
			{
				// The target is read from the foreground's fill when the step starts, so a queued
				// step builds on where the previous tween ended.
				float imageFill = _foreground.fillAmount + progress;

				progressTweener = new Sequence(new SequenceParms().OnComplete(ProgressTweenComplete));

				progressTweener.Append(
					HOTween.To(_foreground, 0.2f, new TweenParms().Prop("fillAmount", imageFill).Ease(EaseType.EaseOutSine)));

				// Appended rather than joined, so the background starts only after the 0.2 s
				// foreground tween and trails it; bars without a background finish in 0.2 s.
				if (_background != null)
					progressTweener.Append(
						HOTween.To(_background, 0.2f, new TweenParms().Prop("fillAmount", imageFill).Ease(EaseType.EaseInSine)));

				progressTweener.Play();
			}

			void UpdatePending()
			{
				if (pendingHealth != 0)
					InternalUpdateProgress(pendingHealth);
			}

			internal void KillTween()
			{
				if (progressTweener != null)
					progressTweener.Kill();
			}

			void ProgressTweenComplete()
			{
				pendingUpdate = false;
				UpdatePending();
			}
		}

		internal void Hide()
		{
			gameObject.SetActive(false);
		}

		internal void Show()
		{
			gameObject.SetActive(true);
		}

		internal void UpdateTowerHealth(int towerUnit, float percentage)
		{
			// percentage is passed on as a relative change; RegisterTower must have filled this
			// slot first, or the lookup yields null.
			tweeners[TargetType.FusionTower][towerUnit].AnimateFillTo(percentage);
		}

		internal void UpdateBaseHealth(int towerUnit, float percentage)
		{
			tweeners[TargetType.TeamBase][towerUnit].AnimateFillTo(percentage);
		}

		internal void RegisterBase(TowerOwnership side, int towerUnit)
		{
			if (side == TowerOwnership.Friend)
			{
				var tweener = new HealthBarTweener(friendSliderForeground, friendSliderBackground);

				tweeners[TargetType.TeamBase][towerUnit] = tweener;
			}
			else if (side == TowerOwnership.Enemy)
			{
				var tweener = new HealthBarTweener(enemySliderForeground, enemySliderBackground);

				tweeners[TargetType.TeamBase][towerUnit] = tweener;
			}
		}

		internal void RegisterTower(TowerOwnership side, int i)
		{
			if (side == TowerOwnership.Friend)
			{
				TowerHexagons[i].color = friendColour;
			}
			else if (side == TowerOwnership.Enemy)
			{
				TowerHexagons[i].color = enemyColour;
			}

			// The first registration creates a foreground-only tweener on the hexagon; a later one
			// for the same index reuses it and steps the fill up by 1.
			if (tweeners[TargetType.FusionTower][i] == null)
			{
				var tweener = new HealthBarTweener(TowerHexagons[i], null);

				tweeners[TargetType.FusionTower][i] = tweener;
			}
			else
			{
				tweeners[TargetType.FusionTower][i].AnimateFillTo(1f);
			}

			UpdateTowersUpgradeSperites();
		}

		void UpdateTowersUpgradeSperites()
		{
			for (int upgradeCount = 0; upgradeCount < TowerHexagons.Length; ++upgradeCount)
			{
			}
		}

		void OnDestroy()
		{
			// Stops HOTween from tweening sprites that are being destroyed; KillTweens skips slots
			// that were never registered because they are null.
			KillTweens(TargetType.TeamBase);
			KillTweens(TargetType.FusionTower);

			if (presenter != null)
				presenter.Reattach();
		}

		void KillTweens(TargetType type)
		{
			foreach (HealthBarTweener tweener in tweeners[type])
			{
				if (tweener != null)
					tweener.KillTween();
			}
		}

		internal void UpdateTowersUpgradeColor(int friendUpgrades, int enemyUpgrades)
		{
			for (int upgradeCount = 0; upgradeCount < TeamUpgrades.Length; ++upgradeCount)
			{
				UISprite toChange = TeamUpgrades[upgradeCount];
				// Markers below the count take the team colour and the rest turn inactive. With 5
				// markers and friendUpgrades 2, markers 0 and 1 show friendColour and markers 2 to
				// 4 show upgradesInactiveColour.
				toChange.color = upgradeCount < friendUpgrades ? friendColour : upgradesInactiveColour;
			}

			for (int upgradeCount = 0; upgradeCount < EnemyUpgrades.Length; ++upgradeCount)
			{
				UISprite toChange = EnemyUpgrades[upgradeCount];

				toChange.color = upgradeCount < enemyUpgrades ? enemyColour : upgradesInactiveColour;
			}
		}

		internal void UpdateProtonivityLabel(String teamValue, String EnemyValue)
		{
			protonivityTeamLabel.text = teamValue + "%";
			protonivityEnemyLabel.text = EnemyValue + "%";
		}

		internal void EnableFusionTowerPanel()
		{
			fusionTowersPanel.SetActive(true);

			var position = timer.transform.localPosition;
			position.y = TimerAlternativeYPosition;
			timer.transform.localPosition = position;
		}

		internal void UpdateReduceTimeLabel(string teamValue, string EnemyValue)
		{
			// The value is joined to the localized suffix with nothing between them, so any
			// spacing must come from the string table entry.
			reduceTimeTeamLabel.text = String.Format("{0}{1}", teamValue, StringTableBase<StringTable>.Instance.GetString("BATTLEGUI_SECONDS_AGO"));
			reduceTimeEnemyLabel.text = String.Format("{0}{1}", EnemyValue, StringTableBase<StringTable>.Instance.GetString("BATTLEGUI_SECONDS_AGO"));
		}

		private Dictionary<TargetType, HealthBarTweener[]> tweeners = new Dictionary<TargetType, HealthBarTweener[]>(default(TargetTypeComparer));
		public float TimerAlternativeYPosition = -58f;
		public UISprite friendSliderForeground;
		public UISprite friendSliderBackground;
		public UISprite enemySliderForeground;
		public UISprite enemySliderBackground;
		public UISprite[] TowerHexagons;
		public UISprite[] TeamUpgrades;
		public UISprite[] EnemyUpgrades;
		public UILabel protonivityTeamLabel;
		public UILabel protonivityEnemyLabel;
		public UILabel reduceTimeTeamLabel;
		public UILabel reduceTimeEnemyLabel;
		public GameObject fusionTowersPanel;
		public GameObject timer;
		public Color friendColour;
		public Color enemyColour;
		public Color upgradesInactiveColour;
	}
}
