/*
 * Counts, per kit ID, how many cubes of each type were encountered, then sends the totals over the
 * network as a heal-cubes bonus request and clears them. Sending is triggered by a five-second
 * countdown started by the first count, by the level timer running out, or by a task queued on
 * each world switch.
 */
using System.Collections;
using System.Collections.Generic;
using Svelto.Context;
using Svelto.DataStructures;
using Svelto.IoC;
using Svelto.Ticker;

internal sealed class CubeHealTracker : IWaitForFrameworkDestruction, IInjectionListener, ITickable, ITickableBase
{
	Dictionary<int, Dictionary<uint, uint>> _encounteredCubesDict = new Dictionary<int, Dictionary<uint, uint>>();
	/// <summary>
	/// A negative value means no countdown is running.
	/// </summary>
	float _recordingDelayTimer = -1;
	[Inject] public WorldSwitchService WorldSwitchObserver
	{
		private get;
		set;
	}

	[Inject] public IEventDispatcher NetworkSender
	{
		private get;
		set;
	}

	[Inject]
	internal GameTimer LevelEndNotifier
	{
		private get;
		set;
	}

	public void OnDependenciesInjected()
	{
		WorldSwitchObserver.onSchedulingChanged += OnSchedulingChanged;
		LevelEndNotifier.AddTimeUpListener(SendEncounteredCubes);
	}

	public void OnFrameworkDestroyed()
	{
		WorldSwitchObserver.onSchedulingChanged -= OnSchedulingChanged;
		LevelEndNotifier.RemoveTimeUpListener(SendEncounteredCubes);
	}

	void OnSchedulingChanged(WorldSwitchMode mode)
	{
		WorldSwitchObserver.GetWorldSwitchTasks().Add(RecordLogic());
	}

	public void CountCubeTypes(int kitID, FasterList<Block> encounteredCubes)
	{
		// An empty list adds nothing but still starts the countdown below.
		for (int i = 0; i < encounteredCubes.Count; ++i)
		{
			Dictionary<uint, uint> encounteredCubesDictPerPlayer = null;
			if (_encounteredCubesDict.TryGetValue(kitID, out encounteredCubesDictPerPlayer) == false)
			{
				encounteredCubesDictPerPlayer = new Dictionary<uint, uint>();
				_encounteredCubesDict.Add(kitID, encounteredCubesDictPerPlayer);
			}

			Block block = encounteredCubes[i];
			uint hash = block.GetPersistentCubeData().cubeType.ID;
			if (!encounteredCubesDictPerPlayer.ContainsKey(hash))
			{
				encounteredCubesDictPerPlayer.Add(hash, 0);
			}
			// For kit 3 and cubes of types 7, 7 and 9, the kit's map ends as {7: 2, 9: 1}.
			++encounteredCubesDictPerPlayer[hash];
		}


		//Once a delay timer is set, do not change it. 
		if (_recordingDelayTimer < 0f)
		{
			_recordingDelayTimer = 0f + 5f;
		}
	}

	public void Tick(float deltaSec)
	{
		if (_recordingDelayTimer >= 0f)
		{
			_recordingDelayTimer -= deltaSec;
			// Once the timer drops below zero it stops counting down, so the next CountCubeTypes
			// call starts a fresh five-second window.
			if (_recordingDelayTimer <= 0f)
			{
				SendEncounteredCubes();
			}
		}
	}

	IEnumerator RecordLogic()
	{
		SendEncounteredCubes();
		yield return null;
	}

	void SendEncounteredCubes()
	{
		// With no counts nothing is sent, so a second trigger right after a send does nothing.
		if (_encounteredCubesDict.Count > 0)
		{
			NetworkSender.SendEvent(Network.Events.NetworkEvent.HealCubesBonusRequest, new GroupedLookupData(_encounteredCubesDict));
			_encounteredCubesDict.Clear();
		}
	}
}
