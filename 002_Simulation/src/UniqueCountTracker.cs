/*
 * Records distinct player IDs during world switches. Each switch queues a coroutine with the
 * switch service. While the switch is in progress, that coroutine adds the current player ID to a
 * static list if it is absent and logs the list's size every frame.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Svelto.Context;
using Svelto.IoC;

internal sealed class UniqueCountTracker : IWaitForFrameworkDestruction, IInjectionListener
{
	/// <summary>
	/// Static, so counts accumulate across instances.
	/// </summary>
	private static List<uint> countedPlayerIds = new List<uint>();

	void IInjectionListener.OnDependenciesInjected()
	{
		this.WorldSwitchNotifier.AddWorldSwitchListener(new Action<WorldSwitchMode>(this.OnWorldSwitch));
	}

	void IWaitForFrameworkDestruction.OnFrameworkDestroyed()
	{
		// Unregisters the handler added at injection.
		this.WorldSwitchNotifier.RemoveWorldSwitchListener(new Action<WorldSwitchMode>(this.OnWorldSwitch));
	}

	[Inject]
	internal WorldSwitchService WorldSwitchNotifier
	{
		private get
		{
			return this.worldSwitchNotifier;
		}
		set
		{
			this.worldSwitchNotifier = value;
		}
	}

	[Inject]
	internal ProfileStore PlayerIds
	{
		private get
		{
			return this.playerIds;
		}
		set
		{
			this.playerIds = value;
		}
	}

	private void OnWorldSwitch(WorldSwitchMode mode)
	{
		this.WorldSwitchNotifier.GetPendingTasks().Add(this.CountUniquePlayers());
	}

	/// <summary>
	/// Adds at most one ID per frame. The same player over three frames leaves Count at 1 and logs
	/// 1 three times.
	/// </summary>
	private IEnumerator CountUniquePlayers()
	{
		while (this.WorldSwitchNotifier.IsSwitching())
		{
			if (!UniqueCountTracker.countedPlayerIds.Contains(this.PlayerIds.GetPlayerId()))
			{
				UniqueCountTracker.countedPlayerIds.Add(this.PlayerIds.GetPlayerId());
			}
			Telemetry.LogInt(UniqueCountTracker.countedPlayerIds.Count);
			yield return null;
		}
		yield break;
	}

	private WorldSwitchService worldSwitchNotifier;

	private ProfileStore playerIds;
}
