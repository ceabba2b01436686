/*
 * Keeps a CPU-value budget for each machine id and turns it into a normalized load that
 * subscribers receive. After injection it registers tutorial event listeners. These seed the
 * totals when a machine loads, restore them when it is reset and drop them when it is removed.
 * Hits and repairs then adjust the current value and the damaged-cube sets through
 * UpdatePlayerCubes and ApplyTargetChange, and RecalculateActiveValue refreshes the disabled load
 * from the tracked cubes. These calls index the dictionaries directly, so the machine must be
 * loaded first. The threshold used in normalization is fetched once from a service and stays zero
 * until it arrives.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Simulation;
using Simulation.Hardware.Weapons;
using Svelto.Context;
using Svelto.DataStructures;
using Svelto.ES.Legacy;
using Svelto.IoC;
using Svelto.ServiceLayer;
using UnityEngine;

internal sealed class CubeStatistics : IWaitForFrameworkDestruction, IInjectionListener
{
	/// <summary>
	/// Per machine, the sum of CPU ratings of the cubes still present; destroyed cubes subtract
	/// from it and restored cubes add back.
	/// </summary>
	private Dictionary<int, uint> _currentValues;
	/// <summary>
	/// The value fixed at load time, used as the denominator of the normalized load.
	/// </summary>
	private Dictionary<int, uint> _totalValues;
	/// <summary>
	/// Sum of GetCubeDamage over the machine's damaged set, rebuilt from scratch on each
	/// recalculation.
	/// </summary>
	private Dictionary<int, float> _damageLoad;
	/// <summary>
	/// CPU load of tracked cubes that are disabled but not destroyed.
	/// </summary>
	private Dictionary<int, float> _disabledLoad;
	/// <summary>
	/// Damaged cubes per machine; because it is a set, a cube hit twice counts once.
	/// </summary>
	private Dictionary<int, HashSet<Block>> _damagedCubes;
	/// <summary>
	/// Cubes registered through TrackCube, scanned by RecalculateActiveValue.
	/// </summary>
	private Dictionary<int, HashSet<Block>> _trackedCubes;
	/// <summary>
	/// Subtracted before rescaling in GetNormalizedLoad; zero until the service answers.
	/// </summary>
	private float _threshold;
	private Action<int, uint, bool> _onCountChanged;
	private Action<int, TargetType, int, float> _onTargetChanged;

	public CubeStatistics()
	{
		this._currentValues = new Dictionary<int, uint>();
		this._totalValues = new Dictionary<int, uint>();
		this._damageLoad = new Dictionary<int, float>();
		this._disabledLoad = new Dictionary<int, float>();
		this._damagedCubes = new Dictionary<int, HashSet<Block>>();
		this._trackedCubes = new Dictionary<int, HashSet<Block>>();
		// Both events start with no-op handlers, so they can be invoked without null checks.
		this._onCountChanged = new Action<int, uint, bool>(CubeStatistics.OnCountChangedNoOp);
		this._onTargetChanged = delegate(int shooterId, TargetType targetType, int machineId, float load)
		{
		};
	}
	[Inject]
	internal TutorialEventHub EntityEvents { private get; set; }
	[Inject]
	internal ConfigProvider CubeValueCalculator { private get; set; }
	[Inject]
	internal IServiceRequestFactory RequestFactory { private get; set; }

	[MethodImpl(MethodImplOptions.Synchronized)]
	public void AddOnCountChanged(Action<int, uint, bool> eventReceiver)
	{
		this._onCountChanged = (Action<int, uint, bool>)Delegate.Combine(this._onCountChanged, eventReceiver);
	}
	[MethodImpl(MethodImplOptions.Synchronized)]
	public void RemoveOnCountChanged(Action<int, uint, bool> eventReceiver)
	{
		this._onCountChanged = (Action<int, uint, bool>)Delegate.Remove(this._onCountChanged, eventReceiver);
	}
	[MethodImpl(MethodImplOptions.Synchronized)]
	public void AddOnTargetChanged(Action<int, TargetType, int, float> eventReceiver)
	{
		this._onTargetChanged = (Action<int, TargetType, int, float>)Delegate.Combine(this._onTargetChanged, eventReceiver);
	}
	[MethodImpl(MethodImplOptions.Synchronized)]
	public void RemoveOnTargetChanged(Action<int, TargetType, int, float> eventReceiver)
	{
		this._onTargetChanged = (Action<int, TargetType, int, float>)Delegate.Remove(this._onTargetChanged, eventReceiver);
	}
	void IInjectionListener.OnDependenciesInjected()
	{
		this.EntityEvents.AddStepStartedListener(new Action<SlotData>(this.OnMachineLoaded));
		this.EntityEvents.AddStepCompletedListener(new Action<MachineRemovedData>(this.OnMachineRemoved));
		this.EntityEvents.AddStepSkippedListener(new Action<SlotData>(this.OnMachineReset));
		this.LoadThreshold();
	}
	void IWaitForFrameworkDestruction.OnFrameworkDestroyed()
	{
		this.EntityEvents.RemoveStepStartedListener(new Action<SlotData>(this.OnMachineLoaded));
		this.EntityEvents.RemoveStepCompletedListener(new Action<MachineRemovedData>(this.OnMachineRemoved));
		this.EntityEvents.RemoveStepSkippedListener(new Action<SlotData>(this.OnMachineReset));
	}
	private void OnMachineRemoved(MachineRemovedData removedData)
	{
		int machineId = removedData.MachineId;
		this._currentValues.Remove(machineId);
		this._totalValues.Remove(machineId);
		this._damageLoad.Remove(machineId);
		this._disabledLoad.Remove(machineId);
		HashSet<Block> hashSet = this._trackedCubes[machineId];
		hashSet.Clear();
		this._trackedCubes.Remove(machineId);
		HashSet<Block> hashSet2 = this._damagedCubes[machineId];
		hashSet2.Clear();
		this._damagedCubes.Remove(machineId);
	}
	private void LoadThreshold()
	{
		// The request is asynchronous. On failure the error is shown and the threshold keeps its
		// default of zero.
		this.RequestFactory.Create<RadiusRequest>().SetAnswer(new ServiceAnswer<TimedEventInfo>(new Action<TimedEventInfo>(this.OnThresholdLoaded), new Action<ServiceBehaviour>(CubeStatistics.OnThresholdFailed))).Execute();
	}
	public uint GetCurrentValue(int machineId)
	{
		return this._currentValues[machineId];
	}
	public float GetNormalizedLoad(int machineId)
	{
		// The available value is current minus damage minus disabled load, divided by the total.
		// It is rescaled so the threshold maps to 0 and a full machine to 1, then clamped below at
		// 0. Example: current 80, damage 10, disabled 10, total 100, threshold 0.2 gives 60/100 =
		// 0.6, and (0.6 - 0.2) / 0.8 = 0.5.
		float num = (float)this._currentValues[machineId] - this._damageLoad[machineId] - this._disabledLoad[machineId];
		float num2 = (float)this._totalValues[machineId];
		float result = (num / num2 - this._threshold) / (1f - this._threshold);
		return Mathf.Max(0f, result);
	}
	private void OnMachineLoaded(SlotData slotData)
	{
		int id = slotData.id;
		FasterList<Block> cubes = slotData.icon.Parts;
		uint num = 0u;
		for (int i = 0; i < cubes.Count; i++)
		{
			num += this.CubeValueCalculator.GetCpuRating(cubes[i].GetPersistentCubeData().cubeType);
		}
		// Current and total both start at the summed rating, so a freshly loaded machine
		// normalizes to 1 (for any threshold other than 1).
		this._currentValues[id] = num;
		this._totalValues[id] = num;
		this._damageLoad[id] = 0f;
		this._disabledLoad[id] = 0f;
		// The sets are reused and cleared when the id was seen before, and created otherwise.
		bool flag = !this._trackedCubes.ContainsKey(id);
		if (flag)
		{
			this._trackedCubes[id] = new HashSet<Block>();
		}
		else
		{
			this._trackedCubes[id].Clear();
		}
		bool flag2 = !this._damagedCubes.ContainsKey(id);
		if (flag2)
		{
			this._damagedCubes[id] = new HashSet<Block>();
		}
		else
		{
			this._damagedCubes[id].Clear();
		}
		this._onCountChanged(id, num, slotData.isEquipped);
	}
	private void OnMachineReset(SlotData slotData)
	{
		// A reset restores the load-time value without recounting cubes, unlike OnMachineLoaded.
		this._currentValues[slotData.id] = this._totalValues[slotData.id];
		this._damageLoad[slotData.id] = 0f;
		this._disabledLoad[slotData.id] = 0f;
		this._trackedCubes[slotData.id].Clear();
		this._damagedCubes[slotData.id].Clear();
		this._onCountChanged(slotData.id, this._currentValues[slotData.id], slotData.isEquipped);
	}
	internal void ApplyTargetChange(int shooterId, TargetType targetType, int machineId, FasterList<Block> restoredCubes, FasterList<Block> healedCubes)
	{
		// Restored cubes add their rating back before healing is considered.
		this.AddCubeValue(machineId, restoredCubes);
		bool flag = healedCubes.Count > 0;
		if (flag)
		{
			HashSet<Block> hashSet = this._damagedCubes[machineId];
			for (int i = 0; i < healedCubes.Count; i++)
			{
				Block block = healedCubes[i];
				// Only fully healed cubes leave the damaged set; partly healed ones stay, and
				// RecalculateDamage picks up their smaller damage.
				bool flag2 = block.health == block.maxHealth;
				if (flag2)
				{
					hashSet.Remove(block);
				}
			}
			this.RecalculateDamage(machineId, hashSet);
		}
		// Subscribers get the load after both adjustments have been applied.
		this._onTargetChanged(shooterId, targetType, machineId, this.GetNormalizedLoad(machineId));
	}
	private void AddCubeValue(int machineId, FasterList<Block> cubes)
	{
		uint num = 0u;
		for (int i = 0; i < cubes.Count; i++)
		{
			num += this.CubeValueCalculator.GetCpuRating(cubes[i].GetPersistentCubeData().cubeType);
		}
		this._currentValues[machineId] += num;
	}
	internal void UpdatePlayerCubes(int shooterId, int machineId, FasterList<Block> destroyedCubes, FasterList<Block> damagedCubes)
	{
		this.RemoveCubeValue(machineId, destroyedCubes);
		bool flag = destroyedCubes.Count > 0;
		if (flag)
		{
			// Destroyed cubes leave the damaged set so their lost value is not counted again as
			// damage, since RemoveCubeValue has already taken their rating off the current value.
			HashSet<Block> hashSet = this._damagedCubes[machineId];
			for (int i = 0; i < destroyedCubes.Count; i++)
			{
				hashSet.Remove(destroyedCubes[i]);
			}
		}
		// Damaged cubes are added after destroyed ones are removed, so a cube in both lists ends
		// up in the damaged set.
		bool flag2 = destroyedCubes.Count > 0 || damagedCubes.Count > 0;
		if (flag2)
		{
			HashSet<Block> hashSet2 = this._damagedCubes[machineId];
			for (int j = 0; j < damagedCubes.Count; j++)
			{
				hashSet2.Add(damagedCubes[j]);
			}
			this.RecalculateDamage(machineId, hashSet2);
		}
		this._onTargetChanged(shooterId, TargetType.Player, machineId, this.GetNormalizedLoad(machineId));
	}
	private void RecalculateDamage(int machineId, HashSet<Block> damagedCubes)
	{
		float num = 0f;
		HashSet<Block>.Enumerator enumerator = damagedCubes.GetEnumerator();
		while (enumerator.MoveNext())
		{
			Block current = enumerator.Current;
			num += CubeStatistics.GetCubeDamage(current);
		}
		this._damageLoad[machineId] = num;
	}
	private static float GetCubeDamage(Block block)
	{
		// Shield is counted in both the full and the current amount. Example: maxHealth 100,
		// health 50, cpuRating 10 gives damage 5 with no shield; with shield 50 it gives (1 -
		// 100/150) * 10 ≈ 3.33. This uses the block's own cpuRating, not CubeValueCalculator.
		float num = block.maxHealth + block.shield;
		float num2 = block.health + block.shield;
		float num3 = 1f - num2 / num;
		return num3 * (float)block.GetPersistentCubeData().cpuRating;
	}
	private void RemoveCubeValue(int machineId, FasterList<Block> cubes)
	{
		uint num = 0u;
		for (int i = 0; i < cubes.Count; i++)
		{
			num += this.CubeValueCalculator.GetCpuRating(cubes[i].GetPersistentCubeData().cubeType);
		}
		this._currentValues[machineId] -= num;
	}
	internal void TrackCube(int machineId, Block block)
	{
		HashSet<Block> hashSet = this._trackedCubes[machineId];
		hashSet.Add(block);
	}
	internal void RecalculateActiveValue(int machineId)
	{
		HashSet<Block> hashSet = this._trackedCubes[machineId];
		float num = 0f;
		HashSet<Block>.Enumerator enumerator = hashSet.GetEnumerator();
		while (enumerator.MoveNext())
		{
			// Only cubes that are disabled and not destroyed add their cpuLoad.
			bool flag = !enumerator.Current.IsDestroyed() && enumerator.Current.isDisabled;
			if (flag)
			{
				num += enumerator.Current.cpuLoad;
			}
		}
		this._disabledLoad[machineId] = num;
		this._onTargetChanged(machineId, TargetType.Player, machineId, this.GetNormalizedLoad(machineId));
	}
	private static void OnCountChangedNoOp(int machineId, uint value, bool isEquipped)
	{
	}
	private void OnThresholdLoaded(TimedEventInfo response)
	{
		// The response's Duration value becomes the threshold.
		this._threshold = response.Duration;
	}
	private static void OnThresholdFailed(ServiceBehaviour errorInfo)
	{
		ErrorReporter2.ShowError(errorInfo);
	}
}
