/*
 * Relays machine and shot events to registered listeners. Each event has an Add/Remove pair that
 * combines delegates under the instance lock, and each delegate starts as an empty lambda so
 * Invoke needs no null check. After injection fills four services, OnDependenciesInjected
 * subscribes to two tutorial-hub events, and OnFrameworkDestroyed must remove them later.
 * HandleShot and RemoveMachine update hit points and scores before raising events, and linkedIds
 * stops one target from being linked twice until its slot is released.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Svelto.Context;
using JetBrains.Annotations;
using Svelto.IoC;
using Simulation.Hardware.Weapons;
using Utility;

internal sealed class MachineEventRelay : IWaitForFrameworkDestruction, IInjectionListener
{
	public MachineEventRelay()
	{
		this.linkedIds = new HashSet<int>();
		this.onMachineRemoved = delegate(int id)
		{
		};
		this.onPairLinked = delegate(int id, int owner)
		{
		};
		this.onIdUpdated = delegate(int id)
		{
		};
		this.onShotFired = delegate(WeaponTargetState state)
		{
		};
		this.onShotResolved = delegate(WeaponTargetState state)
		{
		};
	}

	/// <summary>
	/// Synchronized locks this instance, so concurrent Add and Remove calls cannot lose a listener
	/// during the read, combine and write.
	/// </summary>
	[MethodImpl(MethodImplOptions.Synchronized)]
	public void AddOnMachineRemoved(Action<int> listener)
	{
		this.onMachineRemoved = (Action<int>)Delegate.Combine(this.onMachineRemoved, listener);
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	public void RemoveOnMachineRemoved(Action<int> listener)
	{
		this.onMachineRemoved = (Action<int>)Delegate.Remove(this.onMachineRemoved, listener);
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	public void AddOnPairLinked(Action<int, int> listener)
	{
		this.onPairLinked = (Action<int, int>)Delegate.Combine(this.onPairLinked, listener);
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	public void RemoveOnPairLinked(Action<int, int> listener)
	{
		this.onPairLinked = (Action<int, int>)Delegate.Remove(this.onPairLinked, listener);
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	public void AddOnIdUpdated(Action<int> listener)
	{
		this.onIdUpdated = (Action<int>)Delegate.Combine(this.onIdUpdated, listener);
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	public void RemoveOnIdUpdated(Action<int> listener)
	{
		this.onIdUpdated = (Action<int>)Delegate.Remove(this.onIdUpdated, listener);
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	public void AddOnShotFired(Action<WeaponTargetState> listener)
	{
		this.onShotFired = (Action<WeaponTargetState>)Delegate.Combine(this.onShotFired, listener);
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	public void RemoveOnShotFired(Action<WeaponTargetState> listener)
	{
		this.onShotFired = (Action<WeaponTargetState>)Delegate.Remove(this.onShotFired, listener);
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	public void AddOnShotResolved(Action<WeaponTargetState> listener)
	{
		this.onShotResolved = (Action<WeaponTargetState>)Delegate.Combine(this.onShotResolved, listener);
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	public void RemoveOnShotResolved(Action<WeaponTargetState> listener)
	{
		this.onShotResolved = (Action<WeaponTargetState>)Delegate.Remove(this.onShotResolved, listener);
	}

	[Inject]
	public CounterMap ScoreService
	{
		private get
		{
			return this.scoreService;
		}
		set
		{
			this.scoreService = value;
		}
	}

	[Inject]
	public ActiveTargetChecker MachineRegistry
	{
		private get
		{
			return this.machineRegistry;
		}
		set
		{
			this.machineRegistry = value;
		}
	}

	[Inject]
	public CommandBuilder LevelState
	{
		private get
		{
			return this.levelState;
		}
		set
		{
			this.levelState = value;
		}
	}

	[Inject]
	public TutorialEventHub EventBus
	{
		private get
		{
			return this.eventBus;
		}
		set
		{
			this.eventBus = value;
		}
	}

	public void OnDependenciesInjected()
	{
		this.EventBus.AddStepSkippedListener(new Action<SlotData>(this.OnSlotReleased));
		this.EventBus.AddStepCompletedListener(new Action<MachineRemovedData>(this.OnMachineRemoved));
	}

	public void OnFrameworkDestroyed()
	{
		// New delegates over the same methods still remove the earlier subscriptions, because
		// delegate equality compares the target and the method.
		this.EventBus.RemoveStepSkippedListener(new Action<SlotData>(this.OnSlotReleased));
		this.EventBus.RemoveStepCompletedListener(new Action<MachineRemovedData>(this.OnMachineRemoved));
	}

	public void HandleShot(ref WeaponTargetState state)
	{
		// Player targets raise onShotFired; all other targets raise only onShotResolved.
		if (state.targetType == TargetType.Player)
		{
			this.onShotFired.Invoke(state);
			// A locked shot links secondaryIndex to owner primaryIndex once. Hit points are
			// removed, the owner's counter is incremented, listeners hear onIdUpdated then
			// onPairLinked, and the id is remembered. A repeat for the same id only logs an
			// exception.
			if (state.isLocked)
			{
				if (!this.linkedIds.Contains(state.secondaryIndex))
				{
					this.RegisterTarget(state.secondaryIndex, state.primaryIndex, state.targetType);
					this.NotifyLinked(state.secondaryIndex, state.primaryIndex);
					this.linkedIds.Add(state.secondaryIndex);
				}
				else
				{
					Utility.Console.LogException(new Exception(ObfuscatedStrings.GetString(1517079593)));
				}
			}
		}
		else
		{
			this.onShotResolved.Invoke(state);
		}
	}

	public void RemoveMachine(int machineId)
	{
		// Only an active player machine is processed, in this order: hit points are removed, then
		// onIdUpdated fires, then onMachineRemoved.
		if (this.MachineRegistry.IsActive(TargetType.Player, machineId))
		{
			this.MachineRegistry.RemoveHitPoints(TargetType.Player, machineId);
			this.onIdUpdated.Invoke(machineId);
			this.onMachineRemoved.Invoke(machineId);
		}
	}

	private void OnSlotReleased(SlotData slot)
	{
		// Releasing a slot clears its id, so a later locked shot can link it again.
		this.linkedIds.Remove(slot.id);
	}

	private void OnMachineRemoved(MachineRemovedData data)
	{
		this.RemoveMachine(data.MachineId);
	}

	private void NotifyLinked(int id, int owner)
	{
		this.onIdUpdated.Invoke(id);
		this.onPairLinked.Invoke(id, owner);
	}

	private void RegisterTarget(int id, int owner, TargetType targetType)
	{
		this.MachineRegistry.RemoveHitPoints(targetType, id);
		// When called from HandleShot, targetType is always Player, so the counter is always
		// incremented there.
		if (targetType == TargetType.Player)
		{
			this.ScoreService.Increment(owner);
		}
	}

	/// <summary>
	/// Ids already linked by a locked shot. An entry leaves only through OnSlotReleased.
	/// </summary>
	private HashSet<int> linkedIds;

	private Action<int> onMachineRemoved;

	private Action<int, int> onPairLinked;

	private Action<int> onIdUpdated;

	private Action<WeaponTargetState> onShotFired;

	private Action<WeaponTargetState> onShotResolved;

	private CounterMap scoreService;

	private ActiveTargetChecker machineRegistry;

	private CommandBuilder levelState;

	private TutorialEventHub eventBus;
}
