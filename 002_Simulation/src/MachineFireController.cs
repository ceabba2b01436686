/*
 * Periodically sends the local machine's motion and aim to a fire handler. After injection, it
 * learns the spawned machine's rigidbody and the WeaponRaycast through PlayerSpawner2 callbacks.
 * Tick then calls SendMoveState at most once per 0.1 seconds; that method builds a NetworkSnapshot
 * only when all of this state is present and the local player is an active target. SetFireHandler
 * must be called before the first send goes out.
 */
using System;
using System.Collections;
using Simulation.Hardware.Weapons;
using Svelto.Factories;
using Svelto.IoC;
using Svelto.Ticker;
using UnityEngine;

internal sealed class MachineFireController : IInjectionListener, ITickable, ITickableBase
{
	private Rigidbody machineRigidbody;

	private WeaponRaycast weaponRaycast;

	/// <summary>
	/// Seconds gathered since the last send; after each send it is reset to zero rather than
	/// reduced.
	/// </summary>
	private float elapsed;

	private bool suspended = true;

	private PlayerSpawner2 machines;

	private TargetingService playerData;

	private ActiveTargetChecker targeting;

	private WorldSwitchService coroutines;

	private IMonoBehaviourFactory monoBehaviourFactory;

	private MotionSenderBase fireHandler;

	public MachineFireController()
	{
	}

	void IInjectionListener.OnDependenciesInjected()
	{
		this.Coroutines.GetWorldSwitchTasks().Add(this.EnableFire());
		this.Machines.AddOnPlayerSpawned(new Action<BotHandle>(this.OnPlayerSpawned));
		this.Machines.AddOnWeaponRaycast(new Action<WeaponRaycast>(this.OnWeaponRaycastCreated));
	}

	[Inject]
	internal PlayerSpawner2 Machines
	{
		private get
		{
			return this.machines;
		}
		set
		{
			this.machines = value;
		}
	}

	[Inject]
	internal TargetingService PlayerData
	{
		private get
		{
			return this.playerData;
		}
		set
		{
			this.playerData = value;
		}
	}

	[Inject]
	internal ActiveTargetChecker Targeting
	{
		private get
		{
			return this.targeting;
		}
		set
		{
			this.targeting = value;
		}
	}

	[Inject]
	internal WorldSwitchService Coroutines
	{
		private get
		{
			return this.coroutines;
		}
		set
		{
			this.coroutines = value;
		}
	}

	[Inject]
	internal IMonoBehaviourFactory MonoBehaviourFactory
	{
		private get
		{
			return this.monoBehaviourFactory;
		}
		set
		{
			this.monoBehaviourFactory = value;
		}
	}

	public void SetFireHandler(MotionSenderBase handler)
	{
		this.fireHandler = handler;
	}

	private MotionSenderBase GetFireHandler()
	{
		return this.fireHandler;
	}

	public void DrawGizmos()
	{
		if (this.machineRigidbody != null)
		{
			// Rigidbody.centerOfMass is local, so it is rotated and offset by the body's pose to
			// draw a 0.2-radius sphere at the world-space centre of mass.
			Gizmos.DrawSphere(this.machineRigidbody.rotation * this.machineRigidbody.centerOfMass + this.machineRigidbody.position, 0.2f);
		}
	}

	public void Pause()
	{
		this.suspended = false;
	}

	public void Resume()
	{
		this.suspended = true;
	}

	public void Tick(float deltaTime)
	{
		this.elapsed += deltaTime;
		// Overshoot is dropped: at 0.016 seconds a frame, elapsed reaches 0.112 on the seventh
		// tick, a send happens, and the extra 0.012 is discarded.
		if (this.elapsed >= 0.1f)
		{
			this.SendMoveState();
			this.elapsed = 0f;
		}
	}

	private IEnumerator EnableFire()
	{
		this.suspended = true;
		yield break;
	}

	private void OnPlayerSpawned(BotHandle bot)
	{
		this.machineRigidbody = bot.Rigidbody;
	}

	private void OnWeaponRaycastCreated(WeaponRaycast raycast)
	{
		this.weaponRaycast = raycast;
	}

	private void SendMoveState()
	{
		// Nothing is sent until both spawn callbacks have fired.
		if (this.suspended || this.weaponRaycast == null || this.machineRigidbody == null)
		{
			return;
		}
		if (!this.Targeting.IsActive(TargetType.Player, this.PlayerData.GetLocalPlayerId()))
		{
			return;
		}
		NetworkSnapshot data = new NetworkSnapshot(this.machineRigidbody, this.machineRigidbody.centerOfMass, this.weaponRaycast.aimPoint, Time.time);
		this.GetFireHandler().SendMotion(data);
	}
}
