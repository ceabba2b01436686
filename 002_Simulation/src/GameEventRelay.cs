/*
 * Relays game events to listeners while filtering out those about the local player. After
 * injection it hooks private handlers onto the machine relay, cube statistics and overclocker, and
 * OnFrameworkDestroyed removes those same hooks. Each hooked handler forwards only when the id is
 * not the local Player. Listener pairs map to differently named fields: module-state to onHit,
 * unit-destroyed to onDeath, health to onLaser, overclock to onOverChargeFeedback, status to
 * onReloading. Progress and item-completed listeners are raised directly by ReportProgress and
 * CompleteItem, and two icon atlases with name-to-rect maps are stored for callers.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Simulation.Hardware.Weapons;
using Svelto.Context;
using Svelto.IoC;
using UnityEngine;

internal sealed class GameEventRelay : IWaitForFrameworkDestruction, IInjectionListener
{
	/// <summary>
	/// These five delegates start with an empty handler, so they can be invoked without a null
	/// check. Removing every added listener still leaves that empty handler in place.
	/// </summary>
	private Action<int, uint, uint, bool> onHit = delegate { };

	private Action<int> onDeath = delegate { };

	private Action<int, float, bool> onLaser = delegate { };

	private Action<int, uint> onOverChargeFeedback = delegate { };

	private Action<int, bool> onReloading = delegate { };

	/// <summary>
	/// These two delegates start null, so their raisers must check before invoking. Delegate.Remove
	/// sets them back to null once their last listener is gone.
	/// </summary>
	private Action<int, uint> onTeslaMined;

	private Action<int> onActivatePulseBuilding;

	private MachineEventRelay unitLifecycle;

	private TargetingService ownershipService;

	private IOverclockerView overclockerService;

	private CubeStatistics shipModuleService;

	private Texture2D iconAtlas;

	private IDictionary<string, Rect> nameToUVMap;

	private Texture2D combinedIconAtlas;

	private IDictionary<string, Rect> combinedNameToUVMap;

	/// <summary>
	/// Synchronized locks on the instance, so concurrent Add and Remove calls cannot lose an update
	/// to the combined delegate.
	/// </summary>
	[MethodImpl(MethodImplOptions.Synchronized)]
	public void AddModuleStateListener(Action<int, uint, uint, bool> value)
	{
		onHit = (Action<int, uint, uint, bool>)Delegate.Combine(onHit, value);
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	public void RemoveModuleStateListener(Action<int, uint, uint, bool> value)
	{
		onHit = (Action<int, uint, uint, bool>)Delegate.Remove(onHit, value);
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	public void AddUnitDestroyedListener(Action<int> value)
	{
		onDeath = (Action<int>)Delegate.Combine(onDeath, value);
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	public void RemoveUnitDestroyedListener(Action<int> value)
	{
		onDeath = (Action<int>)Delegate.Remove(onDeath, value);
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	public void AddHealthListener(Action<int, float, bool> value)
	{
		onLaser = (Action<int, float, bool>)Delegate.Combine(onLaser, value);
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	public void RemoveHealthListener(Action<int, float, bool> value)
	{
		onLaser = (Action<int, float, bool>)Delegate.Remove(onLaser, value);
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	public void AddOverclockListener(Action<int, uint> value)
	{
		onOverChargeFeedback = (Action<int, uint>)Delegate.Combine(onOverChargeFeedback, value);
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	public void RemoveOverclockListener(Action<int, uint> value)
	{
		onOverChargeFeedback = (Action<int, uint>)Delegate.Remove(onOverChargeFeedback, value);
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	public void AddStatusListener(Action<int, bool> value)
	{
		onReloading = (Action<int, bool>)Delegate.Combine(onReloading, value);
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	public void RemoveStatusListener(Action<int, bool> value)
	{
		onReloading = (Action<int, bool>)Delegate.Remove(onReloading, value);
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	public void AddProgressListener(Action<int, uint> value)
	{
		onTeslaMined = (Action<int, uint>)Delegate.Combine(onTeslaMined, value);
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	public void RemoveProgressListener(Action<int, uint> value)
	{
		onTeslaMined = (Action<int, uint>)Delegate.Remove(onTeslaMined, value);
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	public void AddItemCompletedListener(Action<int> value)
	{
		onActivatePulseBuilding = (Action<int>)Delegate.Combine(onActivatePulseBuilding, value);
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	public void RemoveItemCompletedListener(Action<int> value)
	{
		onActivatePulseBuilding = (Action<int>)Delegate.Remove(onActivatePulseBuilding, value);
	}

	/// <summary>
	/// This is an explicit interface method, reached only through IInjectionListener. It subscribes
	/// here because the injected services are still null before injection completes.
	/// </summary>
	void IInjectionListener.OnDependenciesInjected()
	{
		UnitLifecycle.AddOnIdUpdated(BuildingHasBeenDestroyed);
		ShipModuleService.AddOnCountChanged(UpdateHomingSettings);
		ShipModuleService.AddOnTargetChanged(SubscribeToLaserVisuals);
		OverclockerService.AletteBuildingStatsHasChanged += UpdateBuildingStats;
	}

	/// <summary>
	/// Each subscription made on injection is undone here; otherwise the services would keep
	/// calling into this relay.
	/// </summary>
	void IWaitForFrameworkDestruction.OnFrameworkDestroyed()
	{
		UnitLifecycle.RemoveOnIdUpdated(BuildingHasBeenDestroyed);
		ShipModuleService.RemoveOnCountChanged(UpdateHomingSettings);
		ShipModuleService.RemoveOnTargetChanged(SubscribeToLaserVisuals);
		OverclockerService.AletteBuildingStatsHasChanged -= UpdateBuildingStats;
	}

	[Inject]
	public MachineEventRelay UnitLifecycle
	{
		private get
		{
			return unitLifecycle;
		}
		set
		{
			unitLifecycle = value;
		}
	}

	[Inject]
	public TargetingService OwnershipService
	{
		private get
		{
			return ownershipService;
		}
		set
		{
			ownershipService = value;
		}
	}

	[Inject]
	internal IOverclockerView OverclockerService
	{
		private get
		{
			return overclockerService;
		}
		set
		{
			overclockerService = value;
		}
	}

	[Inject]
	internal CubeStatistics ShipModuleService
	{
		private get
		{
			return shipModuleService;
		}
		set
		{
			shipModuleService = value;
		}
	}

	/// <summary>
	/// The atlas getters return the same texture and dictionary instances SetAtlases stored, and
	/// null until it runs.
	/// </summary>
	public Texture2D GetMainAtlasTexture()
	{
		return iconAtlas;
	}

	private void SetIconAtlas(Texture2D value)
	{
		iconAtlas = value;
	}

	public IDictionary<string, Rect> GetMainAtlasRects()
	{
		return nameToUVMap;
	}

	private void SetNameToUVMap(IDictionary<string, Rect> value)
	{
		nameToUVMap = value;
	}

	public Texture2D GetSecondaryAtlasTexture()
	{
		return combinedIconAtlas;
	}

	private void SetCombinedIconAtlas(Texture2D value)
	{
		combinedIconAtlas = value;
	}

	public IDictionary<string, Rect> GetSecondaryAtlasRects()
	{
		return combinedNameToUVMap;
	}

	private void SetCombinedNameToUVMap(IDictionary<string, Rect> value)
	{
		combinedNameToUVMap = value;
	}

	/// <summary>
	/// Raises onReloading directly, with no local-player filter.
	/// </summary>
	public void SetActiveState(int playerOwnerId, bool b)
	{
		onReloading(playerOwnerId, b);
	}

	/// <summary>
	/// Replaces all four atlas fields in one call.
	/// </summary>
	internal void SetAtlases(Texture2D icons, IDictionary<string, Rect> iconsUVMap, Texture2D combinedIcons, IDictionary<string, Rect> combinedIconsUVMap)
	{
		SetIconAtlas(icons);
		SetNameToUVMap(iconsUVMap);
		SetCombinedIconAtlas(combinedIcons);
		SetCombinedNameToUVMap(combinedIconsUVMap);
	}

	private void SubscribeToLaserVisuals(int tt, TargetType targettype, int target, float newBeamLength)
	{
		// Forwards only when target is not the local player. The bool tells listeners whether tt
		// of targettype belongs to the local player.
		if (!OwnershipService.IsMe(TargetType.Player, target))
		{
			onLaser(target, newBeamLength, OwnershipService.IsMe(targettype, tt));
		}
	}

	private void UpdateHomingSettings(int t, uint settings, bool isActive)
	{
		if (!OwnershipService.IsMe(TargetType.Player, t))
		{
			onHit(t, settings, settings, isActive);
		}
	}

	/// <summary>
	/// Destroyed ids reach onDeath listeners unless they belong to the local player.
	/// </summary>
	private void BuildingHasBeenDestroyed(int t)
	{
		if (!OwnershipService.IsMe(TargetType.Player, t))
		{
			onDeath(t);
		}
	}

	private void UpdateBuildingStats(int k, uint level, OverclockerLevelData data)
	{
		if (!OwnershipService.IsMe(TargetType.Player, k))
		{
			// Only the level is forwarded; the OverclockerLevelData argument is dropped.
			onOverChargeFeedback(k, level);
		}
	}

	public void ReportProgress(int playerID, uint shotId)
	{
		if (onTeslaMined != null)
		{
			onTeslaMined(playerID, shotId);
		}
	}

	/// <summary>
	/// No local-player filter applies here; every id passed in reaches the listeners.
	/// </summary>
	public void CompleteItem(int pulseBuildingID)
	{
		if (onActivatePulseBuilding != null)
		{
			onActivatePulseBuilding(pulseBuildingID);
		}
	}
}
