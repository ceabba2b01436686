/*
 * Feeds a battle stats view from game events. Once dependencies are injected, it subscribes to
 * target registration, health-ratio changes, reward grants and a ready signal. It turns each event
 * into a view call: showing the view, registering and updating base and fusion tower widgets, or
 * enabling the tower panel. A three-slot ownership table lets it pass ally and enemy tower counts
 * to the view. Initialize must supply the view before any handler runs, and Reattach undoes the
 * registration and the subscriptions.
 */
using System;
using Simulation;
using Simulation.Hardware.Weapons;

internal sealed class BattleStatsPresenter2 : IInjectionListener, IStatsListener
{
	private Simulation.NormalModeBattleStatsView view;

	/// <summary>
	/// One entry per fusion tower, indexed by the tower number that OnTargetRegistered reads from
	/// the request's damage field. All entries start Neutral, and the valid indexes are 0 to 2.
	/// </summary>
	private TowerOwnership[] towerOwners = new TowerOwnership[]
	{
		TowerOwnership.Neutral,
		TowerOwnership.Neutral,
		TowerOwnership.Neutral
	};

	private TargetHealthTracker towerEvents;

	private ReadyGate panelEvents;

	private TutorialEventHub baseEvents;

	private StatsRegistry statsRegistry;

	/// <summary>
	/// Each subscription uses a fresh delegate to one of this instance's methods. Reattach removes
	/// them with new delegates, which delegate equality matches by target and method.
	/// </summary>
	void IInjectionListener.OnDependenciesInjected()
	{
		this.TowerEvents.AddTargetRegisteredListener(new System.Action<ShotRequest, int>(this.OnTargetRegistered));
		this.TowerEvents.AddHealthRatioListener(new System.Action<Simulation.Hardware.Weapons.TargetType, int, int, float>(this.OnHealthRatioChanged));
		this.BaseEvents.AddRewardGrantedListener(this.OnRewardGranted);
		this.PanelEvents.Subscribe(new System.Action(this.OnReady));
	}

	private void OnRewardGranted(ShotRequest request)
	{
		if (request.target == Simulation.Hardware.Weapons.TargetType.FusionTower)
		{
			this.view.EnableFusionTowerPanel();
		}
	}

	[Svelto.IoC.Inject]
	internal TargetHealthTracker TowerEvents
	{
		private get
		{
			return this.towerEvents;
		}
		set
		{
			this.towerEvents = value;
		}
	}

	[Svelto.IoC.Inject]
	internal ReadyGate PanelEvents
	{
		private get
		{
			return this.panelEvents;
		}
		set
		{
			this.panelEvents = value;
		}
	}

	[Svelto.IoC.Inject]
	internal TutorialEventHub BaseEvents
	{
		private get
		{
			return this.baseEvents;
		}
		set
		{
			this.baseEvents = value;
		}
	}

	[Svelto.IoC.Inject]
	internal StatsRegistry StatsRegistry
	{
		private get
		{
			return this.statsRegistry;
		}
		set
		{
			this.statsRegistry = value;
		}
	}

	/// <summary>
	/// Only ShowInGame and HideInGame change visibility; any other layer leaves the view as it is.
	/// </summary>
	public void SetStyle(ScreenLayer a)
	{
		ScreenLayer layer = a;
		if (layer != ScreenLayer.ShowInGame)
		{
			if (layer == ScreenLayer.HideInGame)
			{
				this.view.Hide();
			}
		}
		else
		{
			this.view.Show();
		}
	}

	private void OnReady()
	{
		this.view.gameObject.SetActive(true);
	}

	private void OnHealthRatioChanged(Simulation.Hardware.Weapons.TargetType a, int b, int c, float g)
	{
		Simulation.Hardware.Weapons.TargetType targetType = a;
		if (targetType != Simulation.Hardware.Weapons.TargetType.TeamBase)
		{
			if (targetType == Simulation.Hardware.Weapons.TargetType.FusionTower)
			{
				this.view.UpdateTowerHealth(b, g);
			}
		}
		else
		{
			this.view.UpdateBaseHealth(b, g);
		}
	}

	/// <summary>
	/// The ShotRequest fields carry the registration. target picks base or tower, damage is the
	/// slot index, and isCritical true means Ally. For towers, a range of -1 means Neutral whatever
	/// isCritical says. Other target types are ignored.
	/// </summary>
	private void OnTargetRegistered(ShotRequest a, int b)
	{
		Simulation.Hardware.Weapons.TargetType target = a.target;
		if (target != Simulation.Hardware.Weapons.TargetType.TeamBase)
		{
			if (target == Simulation.Hardware.Weapons.TargetType.FusionTower)
			{
				TowerOwnership owner = TowerOwnership.Neutral;
				if (a.range != -1)
				{
					owner = ((!a.isCritical) ? TowerOwnership.Enemy : TowerOwnership.Ally);
				}
				this.SetTowerOwner(a.damage, owner);
				this.view.RegisterTower(owner, a.damage);
			}
		}
		else
		{
			TowerOwnership team = ((!a.isCritical) ? TowerOwnership.Enemy : TowerOwnership.Ally);
			this.view.RegisterBase(team, a.damage);
		}
	}

	/// <summary>
	/// Records the owner, then recounts the whole table rather than adjusting running counts, so
	/// reassigning a slot cannot count it twice. Example: a table of Ally, Neutral, Enemy gives
	/// UpdateTowersUpgradeColor(1, 1).
	/// </summary>
	private void SetTowerOwner(int a, TowerOwnership b)
	{
		this.towerOwners[a] = b;
		int num = 0;
		int num2 = 0;
		for (int i = 0; i < this.towerOwners.Length; i++)
		{
			if (this.towerOwners[i] == TowerOwnership.Ally)
			{
				num++;
			}
			else if (this.towerOwners[i] == TowerOwnership.Enemy)
			{
				num2++;
			}
		}
		this.view.UpdateTowersUpgradeColor(num, num2);
	}

	internal void Initialize(Simulation.NormalModeBattleStatsView a)
	{
		this.view = a;
		this.StatsRegistry.Register(this);
	}

	/// <summary>
	/// Only detaches: it unregisters from StatsRegistry, removes all four listeners added on
	/// injection, and re-adds nothing.
	/// </summary>
	internal void Reattach()
	{
		this.StatsRegistry.Unregister(this);
		this.TowerEvents.RemoveTargetRegisteredListener(new System.Action<ShotRequest, int>(this.OnTargetRegistered));
		this.TowerEvents.RemoveHealthRatioListener(new System.Action<Simulation.Hardware.Weapons.TargetType, int, int, float>(this.OnHealthRatioChanged));
		this.PanelEvents.Unsubscribe(new System.Action(this.OnReady));
		this.BaseEvents.RemoveRewardGrantedListener(this.OnRewardGranted);
	}

	/// <summary>
	/// Scales each ratio by 100 and the int cast truncates toward zero, so 0.456 shows as "45" and
	/// 1.0 as "100".
	/// </summary>
	internal void UpdateProtonivity(float a, float b)
	{
		string text = ((int)(a * 100f)).ToString();
		string text2 = ((int)(b * 100f)).ToString();
		this.view.UpdateProtonivityLabel(text, text2);
	}

	internal void UpdateReduceTime(int a, int b)
	{
		this.view.UpdateReduceTimeLabel(a.ToString(), b.ToString());
	}
}
