/*
 * Places and hides projectile trail views over several ticks. Each tick visits every WeaponNode4:
 * on the first active frame the trail moves just ahead of the last output point, on the second it
 * snaps back to its parent, and a countdown started by the toggle event deactivates the view when
 * it runs out. frameCount and disableCountdown in the node's AmmoData carry this state between
 * ticks.
 */
using Svelto.DataStructures;
using Svelto.ECS;
using UnityEngine;
using Svelto.Ticker;

internal sealed class TrailFadeEngine : SingleNodeEngine<WeaponNode4>, IQueryableNodeEngine, ITickable
{
	public TrailFadeEngine()
	{
		
	}

	public IEngineNodeDB	nodesDB 
	{
		set 
		{
			_nodesDB = value;
		}
	}
	
	IEngineNodeDB 					engineNodesDB
	{
		get
		{
			return _nodesDB;
		}
	}

	public void Tick (float dt)
	{
        FasterReadOnlyListCast<INode, WeaponNode4> bulletNodes = engineNodesDB.QueryNodes<WeaponNode4>();
		
		for (int i = 0; i < bulletNodes.Count; i++)
		{
			DetermineActivation(bulletNodes[i], dt);
			DisableTimer(bulletNodes[i], dt);
		}
	}

	protected override void Add(WeaponNode4 node)
	{
		AmmoComponent trail = node.PrimaryDamage; 
		trail.GetOnToggled().subscribers += OnBulletImpactPointWritten;
	}

	protected override void Remove(WeaponNode4 node)
	{
		node.PrimaryDamage.GetOnToggled().subscribers -= OnBulletImpactPointWritten;
	}

	void DetermineActivation(WeaponNode4 node, float deltaSec)
	{
		Transform transform = node.ViewTransform.T;
		if (transform.gameObject.activeInHierarchy)
		{
			if (node.AmmoData.frameCount == 0)
			{
                // TrailRenderer time is the trail's lifetime in seconds, so a value below 0.1 is
                // raised to 0.1.
                node.AmmoData.trailRenderer.time = Mathf.Max(0.1f, node.AmmoData.trailRenderer.time);
				
				ProjectileMotion bulletTrailTriggerPosition = node.TargetData;

				// The trail starts 0.2 units along the last movement direction from the output
				// point; if that lands within 0.2 of the impact point it starts 0.2 past the
				// impact instead. Example: output at 0 and impact at 0.3 give a start at 0.2,
				// distance 0.1, so the start moves to 0.5.
				Vector3 spawnOffset = bulletTrailTriggerPosition.GetLastOutputPointPosition() + bulletTrailTriggerPosition.GetLastMovementDirection() * 0.2f;
				if (Vector3.Distance(spawnOffset, bulletTrailTriggerPosition.GetLastImpactPointPosition()) < 0.2f)
				{
					spawnOffset = bulletTrailTriggerPosition.GetLastImpactPointPosition() + bulletTrailTriggerPosition.GetLastMovementDirection() * 0.2f;
				}
				
				node.AmmoData.trailRenderer.transform.position = spawnOffset;

				node.AmmoData.frameCount += 1;
			}
			else if (node.AmmoData.frameCount == 1)
			{
				// The second frame resets the trail to its parent's origin; later frames leave it
				// alone until frameCount returns to 0 on disable.
				node.AmmoData.trailRenderer.transform.localPosition = Vector3.zero;                

				node.AmmoData.frameCount += 1;
			}
		}
	}

	void OnBulletImpactPointWritten(AmmoComponent hitEvent, int nodeID)
	{
		// Each toggle restarts the 0.25 second countdown, so repeated toggles postpone hiding.
		WeaponNode4 node = engineNodesDB.QueryNode<WeaponNode4>(nodeID);
		EnableDelayTimer(node);
	}

	void DisableTrailRenderer(WeaponNode4 node)
	{
		Transform transform = node.ViewTransform.T;
		// Clearing the trail and zeroing frameCount let the next activation repeat the two-frame
		// placement.
		node.AmmoData.trailRenderer.Clear();

		transform.gameObject.SetActive(false);
		node.AmmoData.frameCount = 0;
	}

	void EnableDelayTimer(WeaponNode4 node)
	{
		AmmoDataComponent bulletTrail = node.AmmoData;
		bulletTrail.disableCountdown = 0.25f;
	}

	void DisableTimer(WeaponNode4 node, float deltaSec)
	{
		AmmoDataComponent bulletTrail = node.AmmoData;
		// Example: 0.25 with dt 0.1 goes 0.15, 0.05, -0.05 and disables on the third tick; a
		// countdown at zero or below does nothing.
		if (bulletTrail.disableCountdown > 0f)
		{
			bulletTrail.disableCountdown -= deltaSec;
			if (bulletTrail.disableCountdown <= 0f)
			{
				DisableTrailRenderer(node);
			}
		}
	}

	IEngineNodeDB _nodesDB;
}
