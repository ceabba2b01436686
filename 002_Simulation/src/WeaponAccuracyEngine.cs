/*
 * Recomputes the local player's weapon inaccuracy every tick. Add and Remove group the player's
 * own SpawnNode2 nodes by item descriptor and keep the input of the owned ProfileNode. An
 * item-added event from InventoryEvents selects an item and copies its nodes into selectedNodes.
 * Tick then, for each selected node, refreshes smoothed velocities, moves the repeat-fire and
 * movement modifiers within 0..1, and writes totalAccuracy and crosshairAccuracyModifier. Ticks do
 * nothing until an owned ProfileNode has supplied input.
 */
using System;
using System.Collections.Generic;
using Svelto.Context;
using Svelto.DataStructures;
using Svelto.ECS;
using Svelto.IoC;
using Svelto.Ticker;
using UnityEngine;

internal class WeaponAccuracyEngine : IWaitForFrameworkDestruction, IEngine, INodesEngine, IQueryableNodeEngine, IInjectionListener, INodeEngine<INode>, ITickable
{
	/// <summary>
	/// isFiring and fireStartTime track one press of fire1; fireStartTime is the level time at
	/// which the press began.
	/// </summary>
	private bool isFiring;

	private float fireStartTime;

	private ItemDescriptor selectedItem;

	private PlayerInput playerInput;

	/// <summary>
	/// Holds nodes of the selected item only; it is rebuilt from nodesByItem on each selection
	/// change and pruned directly in Remove.
	/// </summary>
	private FasterList<SpawnNode2> selectedNodes = new FasterList<SpawnNode2>(16);

	/// <summary>
	/// Maps item descriptor to node ID to node; an inner dictionary is dropped when it empties, so
	/// every stored key has at least one node.
	/// </summary>
	private Dictionary<ItemDescriptor, Dictionary<int, SpawnNode2>> nodesByItem = new Dictionary<ItemDescriptor, Dictionary<int, SpawnNode2>>(5);

	private IEngineNodeDB nodesDb;

	private InventoryEvents inventoryEvents;

	[Inject]
	internal InventoryEvents Services
	{
		get { return inventoryEvents; }
		set { inventoryEvents = value; }
	}

	/// <summary>
	/// Subscribes only once Services is injected; OnFrameworkDestroyed removes an equal delegate
	/// built from the same method.
	/// </summary>
	void IInjectionListener.OnDependenciesInjected()
	{
		Services.AddItemAddedListener(new Action<int, ItemDescriptor>(OnSelectedItemChanged));
	}

	void IWaitForFrameworkDestruction.OnFrameworkDestroyed()
	{
		Services.RemoveItemAddedListener(new Action<int, ItemDescriptor>(OnSelectedItemChanged));
	}

	public Type[] AcceptedNodes()
	{
		return new Type[]
		{
			typeof(SpawnNode2), 
			typeof(ProfileNode)
		};
	}

	public void Add(INode obj)
	{
		if (obj is SpawnNode2)
		{
			var entityView = obj as SpawnNode2;
			// Only nodes the local player owns, excluding TeslaRam items, are tracked; a second
			// node with the same ID under one item makes Dictionary.Add throw.
			if (entityView.anag.weaponOwnedByMe && entityView.amzz.GetItemCategory() != ItemCategory.TeslaRam)
			{
				var itemDescriptor = entityView.amzy.itemDescriptor;
				Dictionary<int, SpawnNode2> dictionary;
				if (nodesByItem.TryGetValue(itemDescriptor, out dictionary) == false)
				{
					dictionary = new Dictionary<int, SpawnNode2>(16);
					nodesByItem[itemDescriptor] = dictionary;
				}

				dictionary.Add(entityView.ID, entityView);

				// we may have added this node after the selected item changed
				if (itemDescriptor.Equals(selectedItem))
					OnSelectedItemChanged(entityView.anag.machineId, selectedItem);
			}
		}
		else if (obj is ProfileNode)
		{
			var networkEntityView = obj as ProfileNode;
			if (networkEntityView.movementData.ownedByMe)
				playerInput = networkEntityView.playerInput;
		}
	}

	public void Remove(INode obj)
	{
		if (obj is SpawnNode2)
		{
			var entityView = obj as SpawnNode2;
			selectedNodes.Remove(entityView);
			var itemDescriptor = entityView.amzy.itemDescriptor;
			Dictionary<int, SpawnNode2> dictionary;
			if (nodesByItem.TryGetValue(itemDescriptor, out dictionary))
			{
				dictionary.Remove(entityView.ID);
				if (dictionary.Count == 0)
					nodesByItem.Remove(itemDescriptor);
			}
		}
		else if (obj is ProfileNode)
		{
			var networkEntityView = obj as ProfileNode;
			if (networkEntityView.movementData.ownedByMe)
				playerInput = null;
		}
	}

	public void Tick(float unitTime)
	{
		var controlsInputData = playerInput;
		if (controlsInputData == null)
			return;
		// Firing state is updated inside the loop, after each node's accuracy update, so it
		// changes only while at least one node is selected.
		for (var i = 0; i < selectedNodes.Count; i++)
		{
			var entityView = selectedNodes[i];
			var fire = controlsInputData.fire1 > 0.0f;
			UpdateAccuracy(entityView, fire, fireStartTime);
			UpdateFiringState(fire);
		}
	}

	private void UpdateFiringState(bool fire)
	{
		if (fire)
		{
			if (!isFiring)
			{
				fireStartTime = Time.timeSinceLevelLoad;
				isFiring = true;
			}
		}
		else
			isFiring = false;
	}

	/// <summary>
	/// Sums the base, airborne and two modifier-scaled inaccuracies: base 1, air 2, movement 0.5 x
	/// 4 and repeat 0.25 x 8 give a totalAccuracy of 7. Velocities are refreshed first, so the
	/// movement modifier sees this tick's estimate.
	/// </summary>
	protected void UpdateAccuracy(SpawnNode2 node, bool firing, float startTime)
	{
		AimStats stats = node.anaa;
		cbt accuracy = node.anab;
		this.UpdateVelocities(node.anac, node.anad.T);
		this.UpdateRepeatFiringModifier(stats, accuracy, node.anaf, firing, startTime);
		this.UpdateMovementModifier(stats, accuracy, node.anac.GetLinearVelocity(), node.anae.GetRotationVelocity(), node.anae.IsRotatingQuickly());
		float movingInaccuracy = this.GetMovingInaccuracy(node.anag.machineId, stats);
		accuracy.totalAccuracy = stats.GetBaseInaccuracy() + movingInaccuracy + accuracy.movementAccuracyModifier * stats.GetMovementInaccuracy() + accuracy.repeatFiringModifier * stats.GetRepeatFireInaccuracyTotalDegrees();
		accuracy.crosshairAccuracyModifier = this.ComputeCrosshairModifier(stats, accuracy, movingInaccuracy);
	}

	private float ComputeCrosshairModifier(AimStats stats, cbt accuracy, float movingInaccuracy)
	{
		// Weights each modifier by its share of the non-base inaccuracy, with airborne counted in
		// full: movement 4, repeat 8 and air 2 make 14, and repeat 0.5 with movement 0.25 gives
		// 4/14 + 1/14 + 2/14 = 0.5. A total of 0 or less returns 0 rather than dividing.
		float total = stats.GetMovementInaccuracy() + stats.GetRepeatFireInaccuracyTotalDegrees() + movingInaccuracy;
		if (total <= 0.0f)
		{
			return 0f;
		}
		float result = 0f;
		result += accuracy.repeatFiringModifier * (stats.GetRepeatFireInaccuracyTotalDegrees() / total);
		result += accuracy.movementAccuracyModifier * (stats.GetMovementInaccuracy() / total);
		return result + movingInaccuracy / total;
	}

	private void OnSelectedItemChanged(int machineId, ItemDescriptor item)
	{
		selectedItem = item;
		// The selection is cleared even when the item has no tracked nodes; nodes added later are
		// picked up by the selected-item check in Add.
		selectedNodes.Clear();
		if (nodesByItem.ContainsKey(item))
		{
			var enumerator = nodesByItem[item].GetEnumerator();
			while (enumerator.MoveNext())
			{
				selectedNodes.Add(enumerator.Current.Value);
			}
		}
	}

	private float GetMovingInaccuracy(int machineId, AimStats stats)
	{
		MachineNode2 machineNode;
		// A missing machine node counts like a grounded one and adds nothing.
		if (this.GetNodesDb().QueryNode<MachineNode2>(machineId, out machineNode) && !machineNode.machine.IsGrounded())
			return stats.GetBaseAirInaccuracy();
		return 0f;
	}

	private void UpdateRepeatFiringModifier(AimStats stats, cbt accuracy, IHealthSource source, bool firing, float startTime)
	{
		// While firing, or within the non-recover window, the modifier rises by
		// deltaTime/decayTime and reaches 1 after decayTime seconds: a decay of 2 s at 0.02 s per
		// frame adds 0.01 each frame. Otherwise, once AccuracyDecayTime has passed since
		// startTime, it falls by deltaTime/recoveryTime.
		float elapsed = Time.timeSinceLevelLoad - source.GetReadyDelay();
		if (firing || elapsed < stats.GetAccuracyNonRecoverTime())
		{
			if (accuracy.repeatFiringModifier < 1f && stats.GetRepeatFireInaccuracyDecayTime() > 0f)
			{
				accuracy.repeatFiringModifier = Mathf.Clamp01(accuracy.repeatFiringModifier + Time.deltaTime / stats.GetRepeatFireInaccuracyDecayTime());
			}
		}
		else if (Time.timeSinceLevelLoad - startTime > stats.GetAccuracyDecayTime() && accuracy.repeatFiringModifier > 0f && stats.GetRepeatFireInaccuracyRecoveryTime() > 0f)
		{
			accuracy.repeatFiringModifier = Mathf.Clamp01(accuracy.repeatFiringModifier - Time.deltaTime / stats.GetRepeatFireInaccuracyRecoveryTime());
		}
		// Each tick the source is ready to fire adds a fixed kick on top: 2 of 10 total degrees
		// adds 0.2, clamped to 1.
		if (source.GetIsReadyToFire() && stats.GetRepeatFireInaccuracyTotalDegrees() > 0f)
		{
			accuracy.repeatFiringModifier = Mathf.Clamp01(accuracy.repeatFiringModifier + stats.GetFireInstantAccuracyDecayDegrees() / stats.GetRepeatFireInaccuracyTotalDegrees());
		}
	}

	private void UpdateMovementModifier(AimStats stats, cbt accuracy, Vector3 velocity, float rotationVelocity, bool shot)
	{
		// Squared speed is compared with squared thresholds. Above the max threshold the modifier
		// rises at 1/decayTime per second. Between the thresholds it rises only while below target
		// = (speed-min)/(max-min); for example, min 2, max 10 and speed 6 give 0.5.
		float sqrMagnitude = velocity.sqrMagnitude;
		float step = 0f;
		bool increase = false;
		if (sqrMagnitude > stats.GetMovementMaxThresholdSpeed() * stats.GetMovementMaxThresholdSpeed())
		{
			if (stats.GetMovementInaccuracyDecayTime() > 0f)
			{
				step = Mathf.Max(step, Time.deltaTime / stats.GetMovementInaccuracyDecayTime());
				increase = true;
			}
			else
			{
				step = 0f;
				increase = false;
			}
		}
		else if (sqrMagnitude > stats.GetMovementMinThresholdSpeed() * stats.GetMovementMinThresholdSpeed() && stats.GetMovementInaccuracyDecayTime() > 0f)
		{
			float magnitude = velocity.magnitude;
			float target = (magnitude - stats.GetMovementMinThresholdSpeed()) / (stats.GetMovementMaxThresholdSpeed() - stats.GetMovementMinThresholdSpeed());
			if (accuracy.movementAccuracyModifier < target)
			{
				step = Mathf.Max(step, Time.deltaTime / stats.GetMovementInaccuracyDecayTime());
				increase = true;
			}
			else
			{
				step = 0f;
				increase = false;
			}
		}
		// Rotation can also raise the modifier, and step keeps the fastest applicable rate. If
		// nothing raises it, the modifier falls at 1/recoveryTime per second, or drops straight to
		// 0 when the recovery time is not positive.
		if (shot)
		{
			if (stats.GetQuickRotationInaccuracyDecayTime() > 0f)
			{
				step = Mathf.Max(step, Time.deltaTime / stats.GetQuickRotationInaccuracyDecayTime());
				increase = true;
			}
		}
		else if (rotationVelocity > stats.GetGunRotationThresholdSlow() * stats.GetGunRotationThresholdSlow() && stats.GetSlowRotationInaccuracyDecayTime() > 0f)
		{
			step = Mathf.Max(step, Time.deltaTime / stats.GetSlowRotationInaccuracyDecayTime());
			increase = true;
		}
		if (increase)
		{
			accuracy.movementAccuracyModifier = Mathf.Clamp01(accuracy.movementAccuracyModifier + step);
		}
		else if (stats.GetMovementInaccuracyRecoveryTime() > 0f)
		{
			accuracy.movementAccuracyModifier = Mathf.Clamp01(accuracy.movementAccuracyModifier - Time.deltaTime / stats.GetMovementInaccuracyRecoveryTime());
		}
		else
		{
			accuracy.movementAccuracyModifier = 0f;
		}
	}

	private void UpdateVelocities(dci velocities, Transform transform)
	{
		// Position and rotation deltas over Time.deltaTime are blended half and half with the
		// stored values: moving 0.5 units in 0.02 s gives 25, so a stored 15 becomes 20.
		float inverseDelta = 1f / Time.deltaTime;
		Vector3 positionDelta = transform.position - velocities.GetLastPosition();
		velocities.SetPreviousPosition(transform.position);
		Vector3 linearVelocity = positionDelta * inverseDelta;
		velocities.SetLinearVelocity(velocities.GetLinearVelocity() * 0.5f + linearVelocity * 0.5f);
		Vector3 rotationDelta = transform.rotation.eulerAngles - velocities.GetLastRotation();
		velocities.SetLastRotation(transform.rotation.eulerAngles);
		for (int i = 0; i < 3; i++)
		{
			// Wraps Euler differences into -180..180: turning from 355 to 5 degrees gives -350,
			// which is corrected to +10.
			if (Mathf.Abs(rotationDelta[i]) > 180f)
			{
				rotationDelta[i] -= 360f * Mathf.Sign(rotationDelta[i]);
			}
		}
		Vector3 angularVelocity = rotationDelta * inverseDelta;
		velocities.SetAngularVelocity(velocities.GetAngularVelocity() * 0.5f + angularVelocity * 0.5f);
	}

	private IEngineNodeDB GetNodesDb()
	{
		return nodesDb;
	}

	/// <summary>
	/// Set from outside; GetMovingInaccuracy reads it, so it must be set before Tick has selected
	/// nodes to process.
	/// </summary>
	public IEngineNodeDB nodesDB
	{
		set { nodesDb = value; }
	}
}
