/*
 * Makes non-allied players who carry radar jammers blink on the radar. RegisterJammer and
 * UnregisterJammer keep one entry per player with a jammer count and summed jammer power, and
 * radar events adjust that entry's radar power. Each change recomputes how long the player stays
 * visible and how long hidden. Tick advances each entry's timer and flips the player's
 * always-visible flag whenever the current phase runs out. Entries are reference objects, so
 * changes made through a dictionary lookup apply to the stored entry.
 */
using System;
using System.Collections.Generic;
using Svelto.Context;
using Svelto.IoC;
using Svelto.Ticker;
using UnityEngine;

internal sealed class RadarTracker : IWaitForFrameworkDestruction, IInjectionListener, ITickable
{
	void IInjectionListener.OnDependenciesInjected()
	{
		this.EventBus.SubscribeRemoved(new Action<int, CubeEnemyRadar>(this.AddRadarPower));
		this.EventBus.SubscribeUpdated(new Action<int, CubeEnemyRadar>(this.RemoveRadarPower));
	}

	void IWaitForFrameworkDestruction.OnFrameworkDestroyed()
	{
		this.EventBus.UnsubscribeRemoved(new Action<int, CubeEnemyRadar>(this.AddRadarPower));
		this.EventBus.UnsubscribeUpdated(new Action<int, CubeEnemyRadar>(this.RemoveRadarPower));
	}

	[Inject]
	internal TargetingService Hardware
	{
		private get
		{
			return this._hardware;
		}
		set
		{
			this._hardware = value;
		}
	}

	[Inject]
	internal PlayerSpawner2 Storage
	{
		private get
		{
			return this._storage;
		}
		set
		{
			this._storage = value;
		}
	}

	[Inject]
	internal PlayerRadarPresenter Actuator
	{
		private get
		{
			return this._actuator;
		}
		set
		{
			this._actuator = value;
		}
	}

	[Inject]
	internal EnemyRadarNotifier EventBus
	{
		private get
		{
			return this._eventBus;
		}
		set
		{
			this._eventBus = value;
		}
	}

	[Inject]
	internal TargetLinkIndex TargetResolver
	{
		private get
		{
			return this._targetResolver;
		}
		set
		{
			this._targetResolver = value;
		}
	}

	private void AddRadarPower(int machineId, CubeEnemyRadar radar)
	{
		// Radar events carry a machine id, which is mapped to the player id that keys _jammers;
		// players with no jammer entry are ignored.
		int key = this.TargetResolver.GetSecondaryValue(Simulation.Hardware.Weapons.TargetType.Player, machineId);
		if (this._jammers.ContainsKey(key))
		{
			RadarTracker.JammerEntry entry = this._jammers[key];
			entry.radarPower += radar.GetPower();
			this.UpdateBlinkTimes(entry);
		}
	}

	private void RemoveRadarPower(int machineId, CubeEnemyRadar radar)
	{
		int key = this.TargetResolver.GetSecondaryValue(Simulation.Hardware.Weapons.TargetType.Player, machineId);
		if (this._jammers.ContainsKey(key))
		{
			RadarTracker.JammerEntry entry = this._jammers[key];
			entry.radarPower -= radar.GetPower();
			this.UpdateBlinkTimes(entry);
		}
	}

	public void RegisterJammer(int machineId, int playerId, CubeRadarJammer jammer)
	{
		if (!this.Hardware.IsAlly(Simulation.Hardware.Weapons.TargetType.Player, machineId) || this.Hardware.IsEnemy(Simulation.Hardware.Weapons.TargetType.Player, machineId))
		{
			if (this._jammers.ContainsKey(playerId))
			{
				RadarTracker.JammerEntry entry = this._jammers[playerId];
				entry.jammerCount++;
				entry.jammerPower += jammer.GetPower();
				this.UpdateBlinkTimes(entry);
			}
			else
			{
				RadarTracker.JammerEntry newEntry = new RadarTracker.JammerEntry
				{
					playerId = playerId,
					jammerPower = jammer.GetPower(),
					jammerCount = 1
				};
				// Blink times are computed before the new entry is stored, so its first Tick
				// already has durations; the entry starts hidden with a zero timer.
				this.UpdateBlinkTimes(newEntry);
				this._jammers.Add(playerId, newEntry);
			}
		}
	}

	private void UpdateBlinkTimes(RadarTracker.JammerEntry entry)
	{
		// Jammer power is capped at 54 and radar power at 108, and their difference sets both the
		// cycle length and the share of it spent visible.
		float jammer = Mathf.Min(54f, entry.jammerPower);
		float radar = Mathf.Min(108f, entry.radarPower);
		float difference = jammer - radar;
		// The cycle grows with the imbalance: equal powers give 3.5 s, and a difference of 54
		// gives 54/54·17+3.5 = 20.5 s.
		float cycle = Mathf.Abs(difference) / 54f * 17f + 3.5f;
		float offset = difference * 0.15f / 54f;
		float ratio = 0f;
		// The visible share starts at 0.85 when jammer power is at least radar power and at 0.3
		// otherwise, shifted by 0.15 per 54 of difference; for example, jammer 27 and radar 0 give
		// a 12 s cycle and a ratio of 0.925, so 11.1 s visible and 0.9 s hidden.
		if (offset >= 0f)
		{
			ratio = 0.85f + offset;
		}
		else
		{
			ratio = 0.3f + offset;
		}
		entry.visibleTime = cycle * ratio;
		entry.hiddenTime = cycle * (1f - ratio);
	}

	public void UnregisterJammer(int machineId, int playerId, bool checkEnemy, CubeRadarJammer jammer)
	{
		if (!checkEnemy || this.Hardware.IsEnemy(Simulation.Hardware.Weapons.TargetType.Player, machineId))
		{
			if (this._jammers.ContainsKey(playerId))
			{
				RadarTracker.JammerEntry entry = this._jammers[playerId];
				entry.jammerCount--;
				entry.jammerPower -= jammer.GetPower();
				// When the last jammer is removed, the entry is dropped and the always-visible
				// flag is cleared instead of the times being recomputed.
				if (entry.jammerCount == 0)
				{
					this._jammers.Remove(playerId);
					this.Actuator.SetPlayerAlwaysVisible(playerId, false);
				}
				else
				{
					this.UpdateBlinkTimes(entry);
				}
			}
		}
	}

	private void UpdateBlink(RadarTracker.JammerEntry entry)
	{
		entry.timer += Time.deltaTime;
		// Only the current phase's duration is checked; when it expires, the flag flips, the
		// presenter is told, and the timer restarts from zero.
		if (entry.isVisible && entry.timer > entry.visibleTime)
		{
			entry.isVisible = false;
			this.Actuator.SetPlayerAlwaysVisible(entry.playerId, false);
			entry.timer = 0f;
		}
		else if (!entry.isVisible && entry.timer > entry.hiddenTime)
		{
			entry.isVisible = true;
			this.Actuator.SetPlayerAlwaysVisible(entry.playerId, true);
			entry.timer = 0f;
		}
	}

	internal void AddJammerPower(int playerId, float power)
	{
		RadarTracker.JammerEntry entry;
		if (this._jammers.TryGetValue(playerId, out entry))
		{
			// Only changes an existing entry and does not recompute blink times, so the change
			// takes effect at the next recompute.
			entry.jammerPower += power;
		}
	}

	public void Tick(float deltaTime)
	{
		using (Dictionary<int, RadarTracker.JammerEntry>.Enumerator enumerator = this._jammers.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				RadarTracker.JammerEntry entry = enumerator.Current.Value;
				this.UpdateBlink(entry);
			}
		}
	}

	public bool IsJammerActive(int playerId)
	{
		return this._jammers.ContainsKey(playerId) && this._jammers[playerId].isVisible;
	}

	private Dictionary<int, RadarTracker.JammerEntry> _jammers = new Dictionary<int, RadarTracker.JammerEntry>();

	private TargetingService _hardware;

	private PlayerSpawner2 _storage;

	private PlayerRadarPresenter _actuator;

	private EnemyRadarNotifier _eventBus;

	private TargetLinkIndex _targetResolver;

	private sealed class JammerEntry
	{
		public int playerId;

		public int jammerCount;

		public float visibleTime;

		public float hiddenTime;

		public bool isVisible;

		public float timer;

		public float jammerPower;

		public float radarPower;
	}
}
