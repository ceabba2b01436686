/*
 * Holds state for the equipped weapon and its crosshair. EquipWeapon records the weapon, its
 * WeaponRaycast and each crosshair type its weapon behaviours use, then fires the equip listeners.
 * The Notify methods fan out fire, reload-block and spread updates to the registered crosshair
 * controllers. Zoom callbacks set isReady only for IN_GAME. Crosshair callbacks store the chosen
 * type and notify crosshair listeners. Both subscriptions are made on framework initialization and
 * removed on destruction. Aim point, ammo count and the aiming flag are plain values that callers
 * set and read.
 */
using System;
using System.Runtime.CompilerServices;
using Simulation.Hardware.Weapons;
using Svelto.Context;
using Svelto.DataStructures;
using Svelto.IoC;
using UnityEngine;

internal sealed class WeaponStateController : IWaitForFrameworkDestruction, IWaitForFrameworkInitialization
{
	public float SpreadMultiplier;

	private FasterList<CrosshairController> crosshairControllers = new FasterList<CrosshairController>();

	/// <summary>
	/// Entries are added on equip and never removed here, so the list holds each crosshair type
	/// seen on any weapon equipped so far, once each.
	/// </summary>
	private FasterList<CrosshairType> availableCrosshairs = new FasterList<CrosshairType>();

	private bool isReady;

	private GameObject weapon;

	private WeaponRaycast weaponRaycast;

	private CrosshairType crosshairType;

	/// <summary>
	/// Both listener delegates start empty, so they can be invoked without a null check.
	/// </summary>
	private Action onEquip = delegate
	{
	};

	private Action onCrosshairChanged = delegate
	{
	};

	private TargetRegistry weaponInventory;

	private TargetingService playerIdentity;

	private TargetLinkIndex weaponConfig;

	private WeaponZoomController frameworkEvents;

	private InventoryEvents crosshairEvents;

	private Vector3 aimPoint;

	private int ammoCount;

	private bool isAiming;

	[Inject]
	public TargetRegistry WeaponInventory
	{
		private get
		{
			return weaponInventory;
		}
		set
		{
			weaponInventory = value;
		}
	}

	[Inject]
	public TargetingService PlayerIdentity
	{
		private get
		{
			return playerIdentity;
		}
		set
		{
			playerIdentity = value;
		}
	}

	[Inject]
	public TargetLinkIndex WeaponConfig
	{
		private get
		{
			return weaponConfig;
		}
		set
		{
			weaponConfig = value;
		}
	}

	[Inject]
	public WeaponZoomController FrameworkEvents
	{
		private get
		{
			return frameworkEvents;
		}
		set
		{
			frameworkEvents = value;
		}
	}

	[Inject]
	public InventoryEvents CrosshairEvents
	{
		private get
		{
			return crosshairEvents;
		}
		set
		{
			crosshairEvents = value;
		}
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	public void AddEquipListener(Action listener)
	{
		onEquip = (Action)Delegate.Combine(onEquip, listener);
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	public void RemoveEquipListener(Action listener)
	{
		onEquip = (Action)Delegate.Remove(onEquip, listener);
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	public void AddCrosshairListener(Action listener)
	{
		onCrosshairChanged = (Action)Delegate.Combine(onCrosshairChanged, listener);
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	public void RemoveCrosshairListener(Action listener)
	{
		onCrosshairChanged = (Action)Delegate.Remove(onCrosshairChanged, listener);
	}

	void IWaitForFrameworkDestruction.OnFrameworkDestroyed()
	{
		FrameworkEvents.RemoveZoomListener(OnActivityChanged);
		CrosshairEvents.RemoveCrosshairListener(OnCrosshairChanged);
	}

	void IWaitForFrameworkInitialization.OnFrameworkInitialized()
	{
		// FrameworkEvents and CrosshairEvents must be injected before initialization, because
		// these calls use them.
		FrameworkEvents.AddZoomListener(OnActivityChanged);
		CrosshairEvents.AddCrosshairListener(OnCrosshairChanged);
	}

	public void SetAimPoint(Vector3 point)
	{
		aimPoint = point;
	}

	public Vector3 GetAimPoint()
	{
		return aimPoint;
	}

	public int GetAmmoCount()
	{
		return ammoCount;
	}

	public void SetAmmoCount(int count)
	{
		ammoCount = count;
	}

	public bool GetIsAiming()
	{
		return isAiming;
	}

	public void SetIsAiming(bool aiming)
	{
		isAiming = aiming;
	}

	public void EquipWeapon(GameObject weaponObject)
	{
		weapon = weaponObject;
		weaponRaycast = weapon.GetComponentInChildren<WeaponRaycast>();
		BaseWeaponMonoBehaviour[] componentsInChildren = weapon.GetComponentsInChildren<BaseWeaponMonoBehaviour>();
		foreach (BaseWeaponMonoBehaviour baseWeaponMonoBehaviour in componentsInChildren)
		{
			CrosshairType weaponCrosshair = baseWeaponMonoBehaviour.crosshairType;
			// The Contains check keeps each type once even when several behaviours or weapons
			// share it.
			if (!availableCrosshairs.Contains(weaponCrosshair))
			{
				availableCrosshairs.Add(weaponCrosshair);
			}
		}
		onEquip();
	}

	public void UnequipWeapon(GameObject weaponObject)
	{
		// Only the cached raycast is cleared; the weapon reference and availableCrosshairs are
		// kept.
		weaponRaycast = null;
	}

	public void RegisterObserver(CrosshairController observer)
	{
		crosshairControllers.Add(observer);
	}

	public void UnregisterObserver(CrosshairController observer)
	{
		crosshairControllers.Remove(observer);
	}

	public void NotifyFireState(bool firing, int shots)
	{
		// Calls each registered observer in the order it was registered.
		for (int i = 0; i < crosshairControllers.Count; i++)
		{
			crosshairControllers[i].Fire(firing, shots);
		}
	}

	public void NotifyReloadState(bool blocked)
	{
		for (int i = 0; i < crosshairControllers.Count; i++)
		{
			crosshairControllers[i].SetBlocked(blocked);
		}
	}

	public void NotifySpreadChanged(float spread)
	{
		for (int i = 0; i < crosshairControllers.Count; i++)
		{
			CrosshairController controller = crosshairControllers[i];
			controller.SetRawSpread(spread);
		}
	}

	public CrosshairType GetCrosshairType()
	{
		return crosshairType;
	}

	public FasterList<CrosshairType> GetAvailableCrosshairs()
	{
		return availableCrosshairs;
	}

	public bool GetIsReady()
	{
		return isReady;
	}

	private void OnActivityChanged(ActivityState state, float value)
	{
		// Any other state clears isReady. The float value is not used.
		isReady = state == ActivityState.IN_GAME;
	}

	private void OnCrosshairChanged(CrosshairType type)
	{
		// The type is stored before notifying, so listeners that call GetCrosshairType see the new
		// value.
		crosshairType = type;
		onCrosshairChanged();
	}
}
