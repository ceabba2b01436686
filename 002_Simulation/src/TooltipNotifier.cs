/*
 * Watches pair-linked events from the machine relay and, when the target is a player, waits three
 * seconds before checking whether any live local player is active; if so it tells registered
 * listeners with the vehicle ID and plays the tooltip-appear sound. Listeners attach through
 * AddStateListener and RemoveStateListener. The relay handler is added after injection and removed
 * on framework destruction, and a GameObject is built and deactivated once the framework is
 * initialised.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Simulation.Hardware.Weapons;
using Svelto.IoC;
using UnityEngine;

internal sealed class TooltipNotifier : Svelto.Context.IWaitForFrameworkDestruction, Svelto.Context.IWaitForFrameworkInitialization, IInjectionListener, ITargetEventListener
{
	Action<int, bool> _onUpdateHit;
	[Inject] internal MachineEventRelay GameEvents
	{
		private get;
		set;
	}
	[Inject] internal CommandBuilder CommandFactory
	{
		private get;
		set;
	}
	[Inject] internal ActiveTargetChecker SlotProvider
	{
		private get;
		set;
	}
	[Inject] internal TargetingService TargetDetector
	{
		private get;
		set;
	}
	[Inject] internal Svelto.Factories.IGameObjectFactory ObjectFactory
	{
		private get;
		set;
	}
	public void AddStateListener(Action<int, bool> ui)
	{
		_onUpdateHit += ui;
	}
	public void RemoveStateListener(Action<int, bool> ui)
	{
		_onUpdateHit -= ui;
	}
	void IInjectionListener.OnDependenciesInjected()
	{
		GameEvents.AddOnPairLinked(new Action<int, int>(OnWeaponHit));
	}

	void Svelto.Context.IWaitForFrameworkInitialization.OnFrameworkInitialized()
	{
		GameObject go = ObjectFactory.Build(ObfuscatedStrings.GetString(1517134486));
		go.SetActive(false);
	}

	void Svelto.Context.IWaitForFrameworkDestruction.OnFrameworkDestroyed()
	{
		GameEvents.RemoveOnPairLinked(new Action<int, int>(OnWeaponHit));
	}

	private void OnWeaponHit(int targetId, int vehicleId)
	{
		if (TargetDetector.IsTargetType(TargetType.Player, targetId))
		{
			TaskRunner.Instance.Run(TimeOut(3f, vehicleId));
		}
	}

	private IEnumerator TimeOut(float timeOut, int vehicleId)
	{
		// The countdown subtracts each frame's delta time, so at 60 frames per second it lasts
		// about 180 frames.
		while ((timeOut -= UnityEngine.Time.deltaTime) > 0)
		{
			yield return null;
		}
		if (CheckLocalHit())
		{
			TriggerUpdateHit(vehicleId, true);
		}
	}

	private bool CheckLocalHit()
	{
		IList<int> localShooterAgentIDs = SlotProvider.GetLivePlayerIds(TargetType.Player);
		// Returns at the first active local player; an empty list gives false.
		for (int index = 0; index < localShooterAgentIDs.Count; ++index)
		{
			if (TargetDetector.IsActive(TargetType.Player, localShooterAgentIDs[index]))
			{
				return true;
			}
		}
		return false;
	}

	private void TriggerUpdateHit(int vehicleId, bool localHit)
	{
		// With no listeners attached, neither the callback nor the sound runs.
		if (_onUpdateHit != null)
		{
			_onUpdateHit(vehicleId, localHit);

			PostHitSoundEvent(localHit);
		}
	}

	private void PostHitSoundEvent(bool localHit)
	{
		if (localHit)
		{
			Fabric.EventManager.Instance.PostEvent(AudioFabricEvent.Name(AudioFabricGameEvents.ToolTipAppear), Fabric.EventAction.PlaySound);
		}
		else
		{
			Fabric.EventManager.Instance.PostEvent(AudioFabricEvent.Name(AudioFabricGameEvents.ToolTipDisappear), Fabric.EventAction.PlaySound);
		}
	}
}
