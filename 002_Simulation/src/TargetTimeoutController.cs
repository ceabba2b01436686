using System;
using System.Runtime.CompilerServices;
using Simulation.Hardware.Weapons;
using Svelto.Context;
using Svelto.IoC;
using UnityEngine;

internal sealed class TargetTimeoutController : IWaitForFrameworkDestruction, IInjectionListener, GameStateService2
{
	public TargetTimeoutController()
	{
		this.lastActivityTime = -10f;
		this.onReady = delegate()
		{
		};
		this.onRefresh = delegate()
		{
		};
		this.onReset = delegate()
		{
		};
		this.onTimeout = delegate()
		{
		};
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	public void AddReadyListener(Action listener)
	{
		this.onReady += listener;
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	public void RemoveReadyListener(Action listener)
	{
		this.onReady -= listener;
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	public void AddRefreshListener(Action listener)
	{
		this.onRefresh += listener;
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	public void RemoveRefreshListener(Action listener)
	{
		this.onRefresh -= listener;
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	public void AddResetListener(Action listener)
	{
		this.onReset += listener;
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	public void RemoveResetListener(Action listener)
	{
		this.onReset -= listener;
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	public void AddTimeoutListener(Action listener)
	{
		this.onTimeout += listener;
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	public void RemoveTimeoutListener(Action listener)
	{
		this.onTimeout -= listener;
	}

	void IInjectionListener.OnDependenciesInjected()
	{
		this.StateNotifierService.AddOnShotFired(new Action<WeaponTargetState>(this.HandleWeaponTargetState));
		this.LifecycleService.OnStarted += this.HandleLifecycleStarted;
		if (!GameModeChecks.IsPitMode(PlatformInfo.GetGameMode()))
		{
			this.PauseNotifierService.AddStateListener(new Action<int, bool>(this.HandleTargetEvent));
		}
		if (PlatformInfo.IsMultiplayer())
		{
			this.MechEventsService.AddStepSkippedListener(new Action<SlotData>(this.HandlePlayerSlot));
		}
	}

	void IWaitForFrameworkDestruction.OnFrameworkDestroyed()
	{
		if (this.StateNotifierService != null)
		{
			this.StateNotifierService.RemoveOnShotFired(new Action<WeaponTargetState>(this.HandleWeaponTargetState));
		}
		if (this.LifecycleService != null)
		{
			this.LifecycleService.OnStarted -= this.HandleLifecycleStarted;
		}
		if (this.PauseNotifierService != null)
		{
			this.PauseNotifierService.RemoveStateListener(new Action<int, bool>(this.HandleTargetEvent));
		}
	}

	[Inject]
	public MachineEventRelay StateNotifierService
	{
		private get
		{
			return this.stateNotifierService;
		}
		set
		{
			this.stateNotifierService = value;
		}
	}

	[Inject]
	public TargetingService TargetFilterService
	{
		private get
		{
			return this.targetFilterService;
		}
		set
		{
			this.targetFilterService = value;
		}
	}

	[Inject]
	public Lifecycle LifecycleService
	{
		private get
		{
			return this.lifecycleService;
		}
		set
		{
			this.lifecycleService = value;
		}
	}

	[Inject]
	public ITargetEventListener PauseNotifierService
	{
		private get
		{
			return this.pauseNotifierService;
		}
		set
		{
			this.pauseNotifierService = value;
		}
	}

	[Inject]
	public TutorialEventHub MechEventsService
	{
		private get
		{
			return this.mechEventsService;
		}
		set
		{
			this.mechEventsService = value;
		}
	}

	public float GetTimeoutSeconds()
	{
		return 10f;
	}

	public bool IsExpired()
	{
		return !PlatformInfo.IsMultiplayer() || (this.targetEventReceived || (Time.time > this.lastActivityTime + 10f));
	}

	public void RaiseRefresh()
	{
		this.onRefresh();
	}

	public void RaiseReset()
	{
		this.onReset();
	}

	void GameStateService2.AddOnStart(Action callback)
	{
		this.AddReadyListener(callback);
	}

	void GameStateService2.RemoveOnStart(Action callback)
	{
		this.RemoveReadyListener(callback);
	}

	void GameStateService2.AddOnStop(Action callback)
	{
		this.AddTimeoutListener(callback);
	}

	void GameStateService2.RemoveOnStop(Action callback)
	{
		this.RemoveTimeoutListener(callback);
	}

	void GameStateService2.AddOnPause(Action callback)
	{
		this.AddRefreshListener(callback);
	}

	void GameStateService2.RemoveOnPause(Action callback)
	{
		this.RemoveRefreshListener(callback);
	}

	void GameStateService2.AddOnResume(Action callback)
	{
		this.AddResetListener(callback);
	}

	void GameStateService2.RemoveOnResume(Action callback)
	{
		this.RemoveResetListener(callback);
	}

	float GameStateService2.GetElapsedTime()
	{
		return this.GetTimeoutSeconds();
	}

	bool GameStateService2.IsFinished()
	{
		return this.IsExpired();
	}

	void GameStateService2.Begin()
	{
		this.RaiseRefresh();
	}

	void GameStateService2.End()
	{
		this.RaiseReset();
	}

	bool GameStateService2.InsteadOfFadeTo_WhiteOut
	{
		get
		{
			return this.IsExpired();
		}
	}

	void GameStateService2.StartWhiteOut()
	{
		this.RaiseRefresh();
	}

	void GameStateService2.StopWhiteOut()
	{
		this.RaiseReset();
	}

	private void HandlePlayerSlot(SlotData slot)
	{
		if (this.TargetFilterService.IsMe(TargetType.Player, slot.id))
		{
			this.lastActivityTime = Time.time;
			this.targetEventReceived = false;
			this.onReady();
		}
	}

	private void HandleTargetEvent(int targetId, bool state)
	{
		this.targetEventReceived = true;
		this.onTimeout();
	}

	private void HandleLifecycleStarted()
	{
		this.lastActivityTime = Time.time;
		this.onReady();
		this.LifecycleService.OnStarted -= this.HandleLifecycleStarted;
	}

	private void HandleWeaponTargetState(WeaponTargetState state)
	{
		if (state.isVisible)
		{
			this.lastActivityTime = Time.time;
			this.onReady();
		}
	}

	private void HandleBlocks(Svelto.DataStructures.FasterList<Block> blocks)
	{
		this.lastActivityTime = Time.time;
		this.onReady();
	}

	private float lastActivityTime;

	private bool targetEventReceived;

	private Action onReady;

	private Action onRefresh;

	private Action onReset;

	private Action onTimeout;

	private MachineEventRelay stateNotifierService;

	private TargetingService targetFilterService;

	private Lifecycle lifecycleService;

	private ITargetEventListener pauseNotifierService;

	private TutorialEventHub mechEventsService;
}
