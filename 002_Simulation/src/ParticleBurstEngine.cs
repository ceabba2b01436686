/*
 * Runs particle bursts for each SpawnNode. Each Tick first deactivates the GameObjects of queued
 * nodes. It then updates every node that is active in the hierarchy and switched on. A locked node
 * is snapped to its target pose, its particle systems are aimed in rings around its forward axis,
 * the aim event is dispatched and the lock is released. A node launched more than 2.5 s ago, or
 * one that has hit, is queued and deactivated on the next Tick.
 */
using System.Runtime.CompilerServices;
using Svelto.DataStructures;
using Svelto.ECS;
using Svelto.IoC;
using Svelto.Ticker;
using UnityEngine;

internal sealed class ParticleBurstEngine : SingleNodeEngine<SpawnNode>, IEngine, IQueryableNodeEngine, ITickable, ITickableBase
{
	private RigidbodyLocator rigidbodyLocator;

	private IEngineNodeDB nodesDb;

	/// <summary>
	/// Queued nodes are disabled at the start of the next Tick rather than at once. A node may be
	/// queued more than once; this is harmless because inactive objects are skipped.
	/// </summary>
	private FasterList<SpawnNode> pendingDeactivation = new FasterList<SpawnNode>();

	[Inject]
	internal RigidbodyLocator Settings
	{
		private get
		{
			return rigidbodyLocator;
		}
		set
		{
			rigidbodyLocator = value;
		}
	}

	public IEngineNodeDB nodesDB
	{
		set
		{
			nodesDb = value;
		}
	}

	public ParticleBurstEngine()
	{
	}

	protected override void Add(SpawnNode node)
	{
		// A newly added node is queued, so it is deactivated on the next Tick.
		ScheduleDeactivation(node);
	}

	protected override void Remove(SpawnNode node)
	{
	}

	public void Tick(float deltaTime)
	{
		DeactivatePending();
		FasterReadOnlyListCast<INode, SpawnNode> nodes = GetNodesDB().QueryNodes<SpawnNode>();
		for (int i = 0; i < nodes.Count; i++)
		{
			UpdateBurst(nodes[i]);
		}
	}

	private void UpdateBurst(SpawnNode node)
	{
		Transform transform = node.HealthData.T;
		LaunchTimer launchTimer = node.Equipment;
		AmmoComponent ammo = node.Collision;
		if (transform.gameObject.activeInHierarchy && ammo.GetIsOn())
		{
			if (node.Collision.GetIsLocked())
			{
				transform.position = node.Ownership.GetTargetPosition();
				transform.rotation = Quaternion.LookRotation(node.Ownership.GetTargetRotation());
				AimParticles(node);
				int id = node.ID;
				// The dispatcher takes the id by ref, so a local copy is passed.
				node.spawnStateComponent.GetOnBurstAimed().Dispatch(ref id);
				node.Collision.SetIsLocked(false);
			}
			float timeSinceLevelLoad = Time.timeSinceLevelLoad;
			float launchTime = launchTimer.launchTime;
			float elapsed = timeSinceLevelLoad - launchTime;
			if (elapsed > 2.5f || node.Sound.GetHasHit())
			{
				ScheduleDeactivation(node);
			}
		}
	}

	private void AimParticles(SpawnNode node)
	{
		node.spawnStateComponent.GetParticleDirections().Clear();
		float spreadAngle = node.spawnPointComponent.GetSpreadAngle();
		float maxRange = node.Targeting.maxRange;
		Transform transform = node.HealthData.T;
		int particleCount = node.spawnPointComponent.GetParticleCount();
		int ringCount = node.spawnPointComponent.GetRingCount();
		// ringWeightSum = 1 + 2 + ... + ringCount sizes the per-ring step. Example: 10 particles
		// and 3 rings give sum 6 and step ceil(9 / 6) = 2. Ring 1 gets 2 particles (remaining 9 →
		// 7, and 7 >= 4 so the next is 4). Ring 2 gets 4 (remaining 3, and 3 < 6 so the last takes
		// 3). Ring 3 gets 3.
		int ringWeightSum = 0;
		for (int i = 1; i <= ringCount; i++)
		{
			ringWeightSum += i;
		}
		int perRingStep = Mathf.CeilToInt(((float)particleCount - 1f) / (float)ringWeightSum);
		int perRing = perRingStep;
		ParticleSystem particleSystem = node.spawnPointComponent.GetParticleSystems()[0];
		particleSystem.transform.forward = transform.forward;
		// Lifetime is set so particles travel maxRange at their start speed.
		particleSystem.startLifetime = maxRange / particleSystem.startSpeed;
		node.spawnStateComponent.GetParticleDirections().Add(transform.forward);
		int remaining = particleCount - 1;
		for (int ring = 1; ring <= ringCount; ring++)
		{
			for (int k = 0; k < perRing; k++)
			{
				// Each ring tilts ring * spreadAngle / ringCount degrees about up, so the last
				// ring reaches the full spread. It then rolls k * (360 / perRing) degrees about
				// forward using integer division, e.g. 360 / 7 = 51.
				Vector3 vector = Quaternion.AngleAxis((float)ring * spreadAngle / (float)ringCount, transform.up) * transform.forward;
				int rollAngle = 360 / perRing;
				rollAngle *= k;
				vector = Quaternion.AngleAxis((float)rollAngle, transform.forward) * vector;
				// With the example above, ring 1 uses systems 1–2, ring 2 uses 3–6 and ring 3 uses
				// 7–9. System 0 is the centre particle along forward.
				int index = particleCount - remaining + k;
				particleSystem = node.spawnPointComponent.GetParticleSystems()[index];
				particleSystem.transform.forward = vector;
				particleSystem.startLifetime = maxRange / particleSystem.startSpeed;
				node.spawnStateComponent.GetParticleDirections().Add(vector);
			}
			remaining -= perRing;
			if (remaining >= perRing + perRingStep)
			{
				perRing += perRingStep;
			}
			else
			{
				perRing = remaining;
			}
		}
	}

	private void ScheduleDeactivation(SpawnNode node)
	{
		pendingDeactivation.Add(node);
	}

	private void DeactivatePending()
	{
		if (pendingDeactivation.Count > 0)
		{
			for (int i = pendingDeactivation.Count - 1; i >= 0; i--)
			{
				SpawnNode node = pendingDeactivation[i];
				GameObject gameObject = node.HealthData.T.gameObject;
				if (gameObject.activeInHierarchy)
				{
					gameObject.SetActive(false);
				}
			}
		}
		// Clear runs even when nothing was queued, leaving the queue empty for the next frame.
		pendingDeactivation.Clear();
	}

	private IEngineNodeDB GetNodesDB()
	{
		return nodesDb;
	}
}
