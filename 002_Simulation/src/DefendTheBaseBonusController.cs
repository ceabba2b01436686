/*
 * Collects per-player counts of cube types and sends them as a DefendTheBaseBonusRequest network
 * event. Cubes enter through RecordCubes, and only while collection is enabled. The pending map is
 * flushed in four cases: by a countdown in Tick, by the game timer's time-up, by a task queued
 * during a world switch, or on request through flushNow. Every flush clears the map and restarts
 * the countdown, whether or not anything was sent.
 */
using System.Collections;
using Svelto.DataStructures;
using Svelto.ECS;
using Network.Events;

internal sealed class DefendTheBaseBonusController : IInjectionListener, global::Svelto.Ticker.ITickable, global::Svelto.Ticker.ITickableBase
{
	[global::Svelto.IoC.Inject]
	internal global::WorldSwitchService WorldSwitch
	{
		private get
		{
			return this.worldSwitch;
		}
		set
		{
			this.worldSwitch = value;
		}
	}

	[global::Svelto.IoC.Inject]
	internal global::IEventDispatcher Network
	{
		private get
		{
			return this.network;
		}
		set
		{
			this.network = value;
		}
	}

	[global::Svelto.IoC.Inject]
	internal global::ConfigProvider CubeScores
	{
		private get
		{
			return this.cubeScores;
		}
		set
		{
			this.cubeScores = value;
		}
	}

	[global::Svelto.IoC.Inject]
	internal global::GameTimer Timer
	{
		private get
		{
			return this.timer;
		}
		set
		{
			this.timer = value;
		}
	}

	/// <summary>
	/// Hooks world switching and time-up at injection time. Unregister detaches the same two
	/// handlers.
	/// </summary>
	public void OnDependenciesInjected()
	{
		this.WorldSwitch.AddWorldSwitchingListener(new global::System.Action<WorldSwitchMode>(this.OnWorldSwitching));
		this.Timer.AddTimeUpListener(new global::System.Action(this.Flush));
	}

	public void Unregister()
	{
		this.WorldSwitch.RemoveWorldSwitchingListener(new global::System.Action<WorldSwitchMode>(this.OnWorldSwitching));
		this.Timer.RemoveTimeUpListener(new global::System.Action(this.Flush));
	}

	private void OnWorldSwitching(WorldSwitchMode mode)
	{
		// Flushing is queued as a world-switch task rather than done immediately, so it runs as
		// part of the switch's task list.
		this.WorldSwitch.GetWorldSwitchTasks().Add(this.FlushAfterWorldSwitch());
	}

	private global::System.Collections.IEnumerator FlushAfterWorldSwitch()
	{
		if (this.pendingCubes.Count > 0)
		{
			this.Flush();
		}
		yield break;
	}

	/// <summary>
	/// Sends only when something is pending, but it always clears the map and resets the countdown
	/// to 5 seconds.
	/// </summary>
	private void Flush()
	{
		if (this.pendingCubes.Count > 0)
		{
			this.Network.SendEvent(NetworkEvent.DefendTheBaseBonusRequest, new global::TargetMapMessage(this.pendingCubes));
		}
		this.pendingCubes.Clear();
		this.flushTimer = 5f;
	}

	/// <summary>
	/// Returns the summed CPU rating of the blocks. It also increments the per-type count under
	/// playerId. For example, three blocks of type 7 for player 2 raise pendingCubes[2][7] by 3. An
	/// empty block list returns 0 and adds nothing.
	/// </summary>
	private uint CountCubes(global::Svelto.DataStructures.FasterList<global::Block> blocks, int playerId)
	{
		uint cubeId = 0U;
		int i = 0;
		uint total = 0U;
		while (i < blocks.Count)
		{
			global::Block block = blocks[i];
			cubeId = block.GetPersistentCubeData().cubeType.ID;
			total += this.CubeScores.GetCpuRating(block.GetPersistentCubeData().cubeType);
			System.Collections.Generic.Dictionary<uint, uint> dictionary = null;
			if (!this.pendingCubes.TryGetValue(playerId, out dictionary))
			{
				dictionary = new global::System.Collections.Generic.Dictionary<uint, uint>();
				this.pendingCubes.Add(playerId, dictionary);
			}
			if (!dictionary.ContainsKey(cubeId))
			{
				dictionary.Add(cubeId, 0U);
			}
			dictionary[cubeId] += 1U;
			i++;
		}
		return total;
	}

	/// <summary>
	/// The countdown runs only while cubes are pending. flushTimer starts at 0, so the first Tick
	/// after the first recording flushes at once. After that, data waits up to 5 seconds, for
	/// example 50 ticks of 0.1.
	/// </summary>
	public void Tick(float dt)
	{
		if (this.pendingCubes.Count > 0)
		{
			this.flushTimer -= dt;
			if (this.flushTimer <= 0f)
			{
				this.Flush();
			}
		}
	}

	public void Prepare()
	{
	}

	public void EnableCollection()
	{
		this.collectionEnabled = true;
	}

	public void DisableCollection()
	{
		this.collectionEnabled = false;
	}

	/// <summary>
	/// When collection is disabled, this returns 0 and records nothing. Even then, flushNow still
	/// sends whatever was already pending.
	/// </summary>
	public uint RecordCubes(int playerId, global::Svelto.DataStructures.FasterList<global::Block> blocks, bool flushNow)
	{
		uint total = 0U;
		if (this.collectionEnabled)
		{
			total = this.CountCubes(blocks, playerId);
		}
		if (flushNow && this.pendingCubes.Count > 0)
		{
			this.Flush();
		}
		return total;
	}

	/// <summary>
	/// Maps player id to a map from cube type ID to count.
	/// </summary>
	private System.Collections.Generic.Dictionary<int, System.Collections.Generic.Dictionary<uint, uint>> pendingCubes = new System.Collections.Generic.Dictionary<int, System.Collections.Generic.Dictionary<uint, uint>>();

	private float flushTimer;

	private bool collectionEnabled;

	private global::WorldSwitchService worldSwitch;

	private global::IEventDispatcher network;

	private global::ConfigProvider cubeScores;

	private global::GameTimer timer;
}
