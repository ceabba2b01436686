/*
 * Tracks when the local player last showed activity and tells listeners when to start, pause,
 * resume or stop, which backs the white-out decision. Listener lists start as empty delegates so
 * they can be invoked without null checks. Activity comes from visible weapon targets, the
 * one-time lifecycle start and, in multiplayer, the local player's skipped slot step. Each of
 * these stamps Time.time and fires the start listeners. Target events, subscribed only outside pit
 * mode, mark the controller as triggered and fire the stop listeners.
 */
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
		// Starting 10 seconds in the past makes the timeout check true as soon as Time.time passes
		// 0, before any activity is recorded.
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

	/// <summary>
	/// Synchronized locks on this instance, so concurrent add and remove calls cannot lose a
	/// subscriber.
	/// </summary>
	[MethodImpl(MethodImplOptions.Synchronized)]
	public void AddOnStart(Action listener)
	{
		this.onReady += listener;
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	public void RemoveOnStart(Action listener)
	{
		this.onReady -= listener;
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	public void AddOnPause(Action listener)
	{
		this.onRefresh += listener;
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	public void RemoveOnPause(Action listener)
	{
		this.onRefresh -= listener;
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	public void AddOnResume(Action listener)
	{
		this.onReset += listener;
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	public void RemoveOnResume(Action listener)
	{
		this.onReset -= listener;
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	public void AddOnStop(Action listener)
	{
		this.onTimeout += listener;
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	public void RemoveOnStop(Action listener)
	{
		this.onTimeout -= listener;
	}

	/// <summary>
	/// Pit mode skips the target-event subscription and single player skips the slot-skipped one;
	/// OnFrameworkDestroyed null-checks each service before removing.
	/// </summary>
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
		if (this.MechEventsService != null)
		{
			this.MechEventsService.RemoveStepSkippedListener(new Action<SlotData>(this.HandlePlayerSlot));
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

	public float GetElapsedTime()
	{
		return 10f;
	}

	public bool InsteadOfFadeTo_WhiteOut
	{
		get
		{
			// True outside multiplayer. In multiplayer it is true after a target event or after 10
			// seconds without activity; for example, activity at 30 s gives true only once
			// Time.time exceeds 40 s.
			return !PlatformInfo.IsMultiplayer() || (this.targetEventReceived || (Time.time > this.lastActivityTime + 10f));
		}
	}

	/// <summary>
	/// Fires the listeners registered through AddOnPause; StopWhiteOut fires those registered
	/// through AddOnResume.
	/// </summary>
	public void StartWhiteOut()
	{
		this.onRefresh();
	}

	public void StopWhiteOut()
	{
		this.onReset();
	}

	/// <summary>
	/// Only the local player's slot counts; clearing targetEventReceived makes the white-out wait
	/// for the 10 second window again.
	/// </summary>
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

	/// <summary>
	/// Unsubscribes itself, so only the first lifecycle start is handled.
	/// </summary>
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

	/// <summary>
	/// Records activity and fires the start listeners, ignoring the block list contents.
	/// </summary>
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
