/*
 * Manages the trail renderers of weapon nodes. Added nodes are indexed by ID, start their trail,
 * and treat their ammo toggle event as the hit signal. Each tick positions trails during a node's
 * first two frames, then checks expiring nodes. A hit shortens the trail, records its end time and
 * hides the visual; once that time passes, the trail is reset for reuse.
 */
using System;
using System.Collections.Generic;
using Svelto.DataStructures;
using Svelto.ECS;
using Svelto.Ticker;
using UnityEngine;

internal sealed class ProjectileTrailEngine : IEngine, INodesEngine, INodeEngine<INode>, ITickable, ITickableBase
{
	public Type[] AcceptedNodes()
	{
		return new Type[]
		{
			typeof(WeaponNode)
		};
	}

	public void Add(INode node)
	{
		if (node is WeaponNode)
		{
			WeaponNode weaponNode = node as WeaponNode;
			// Dictionary.Add throws if a node with the same ID is already registered.
			this.activeNodes.Add(weaponNode.ID, weaponNode);
			weaponNode.Ammo.GetOnToggled().subscribers += new Action<AmmoComponent, int>(this.OnProjectileHit);
			weaponNode.Health.StartTrail(true);
		}
	}

	public void Remove(INode node)
	{
		if (node is WeaponNode)
		{
			WeaponNode weaponNode = node as WeaponNode;
			this.activeNodes.Remove(weaponNode.ID);
			weaponNode.Ammo.GetOnToggled().subscribers -= new Action<AmmoComponent, int>(this.OnProjectileHit);
		}
	}

	public void Tick(float deltaSec)
	{
		using (Dictionary<int, WeaponNode>.Enumerator enumerator = this.activeNodes.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				this.UpdateTrail(enumerator.Current.Value);
			}
		}
		if (this.expiringNodes.Count > 0)
		{
			// Iterating backwards means any element moved into slot i by the removal has already
			// been checked.
			for (int i = this.expiringNodes.Count - 1; i >= 0; i--)
			{
				WeaponNode weaponNode = this.expiringNodes[i];
				if (Time.timeSinceLevelLoad >= weaponNode.Health.GetTrailEndTime())
				{
					this.ResetTrail(weaponNode);
					this.expiringNodes.UnorderredRemoveAt(i);
				}
			}
		}
	}

	private void UpdateTrail(WeaponNode node)
	{
		Transform t = node.Fire.T;
		if (t.gameObject.activeInHierarchy)
		{
			// Frame 0 moves the trail to the target position plus 0.2 times GetTargetRotation()
			// and forces a trail time of at least 0.1s; frame 1 snaps it back to its parent's
			// origin. Later frames leave it alone until ResetTrail sets the counter back to 0.
			if (node.Health.frameCount == 0)
			{
				node.Health.GetTrailRenderer().time = Math.Max(0.1f, node.Health.GetTrailRenderer().time);
				ProjectileMotion motion = node.Target;
				node.Health.GetTrailRenderer().transform.position = motion.GetTargetPosition() + motion.GetTargetRotation() * 0.2f;
				node.Health.frameCount++;
			}
			else if (node.Health.frameCount == 1)
			{
				node.Health.GetTrailRenderer().transform.localPosition = Vector3.zero;
				node.Health.frameCount++;
			}
		}
	}

	private void OnProjectileHit(AmmoComponent ammo, int nodeId)
	{
		WeaponNode weaponNode = this.activeNodes[nodeId];
		TrailRenderer trailRenderer = weaponNode.Health.GetTrailRenderer();
		float elapsed = Time.timeSinceLevelLoad - weaponNode.Aim.launchTime;
		// The trail time is clipped to the time since launch. Example: trail time 0.5s and a hit
		// 0.2s after launch give time 0.2, with the end time 0.2s from now.
		if (elapsed < weaponNode.Health.GetTrailTime())
		{
			trailRenderer.time = elapsed;
		}
		weaponNode.Health.SetTrailEndTime(trailRenderer.time + Time.timeSinceLevelLoad);
		this.expiringNodes.Add(weaponNode);
		weaponNode.Health.GetVisualObject().SetActive(false);
	}

	private void ResetTrail(WeaponNode node)
	{
		node.Health.GetTrailRenderer().Clear();
		node.Health.GetTrailRenderer().time = node.Health.GetTrailTime();
		node.Fire.T.gameObject.SetActive(false);
		node.Health.frameCount = 0;
		node.Health.GetTrailRenderer().gameObject.SetActive(true);
		node.Health.GetVisualObject().SetActive(true);
	}

	private Dictionary<int, WeaponNode> activeNodes = new Dictionary<int, WeaponNode>(200);

	private FasterList<WeaponNode> expiringNodes = new FasterList<WeaponNode>(100);
}
