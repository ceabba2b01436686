/*
 * Damps the local player's spin about its own up axis during physics ticks. Local ProfileNode2
 * nodes are tracked in _liveFuelCells when they have no WeaponNode3 or when its ammunition cube
 * face is Left or Right; face-change events later drop or re-add them. While AngleState reports
 * following a target and some node is tracked, a factor of -0.8, -0.5 or 0 is chosen from rotation
 * thresholds. That factor is applied as a counter-torque unless the horizontal difference is
 * significant.
 */
using System.Collections.Generic;
using Svelto.ECS;
using Svelto.IoC;
using Svelto.Ticker;
using UnityEngine;

internal sealed class StraightenTorqueEngine : SingleNodeEngine<ProfileNode2>, IQueryableNodeEngine, IPhysicallyTickable
{
	public StraightenTorqueEngine() {}

	[Inject]
	internal CubeDataProvider AngleState { private get; set; }

	void SwitchSubscribe(FaceChangeEvent value, int entityID)
	{
		// A true event value drops the node; a false value re-queries the node from the database
		// and tracks it again.
		if (value.value)
			_liveFuelCells.Remove(entityID);
		else
		{
			ProfileNode2 fuelNode;
			if (_group.QueryNode(entityID, out fuelNode))
				_liveFuelCells.Add(entityID, fuelNode);
		}
	}

    protected override void Add(ProfileNode2 node)
    {
        if (node.identityComponent.IsLocal())
        {
			// Only the first local node fills the cached rigidbody and id, and this happens before
			// any tracking, so a tracked node implies the cache was filled.
			if (_localPlayerRigidbody == null)
			{
				_localPlayerRigidbody = node.driveData.rb;
				_localPlayerID = node.identityComponent.GetMachineId();
			}

			WeaponNode3 playernodes;
			if (_group.QueryNode(node.ID, out playernodes))
			{
				CubeFace cubeFace = playernodes.ammunition.cubeFace;

				if (cubeFace == CubeFace.Left || cubeFace == CubeFace.Right)
				{
					_liveFuelCells.Add(node.ID, node);
					node.faceChangeEvent.GetFaceChanged().subscribers += SwitchSubscribe;
				}
			}
			else
			{
				_liveFuelCells.Add(node.ID, node);
				node.faceChangeEvent.GetFaceChanged().subscribers += SwitchSubscribe;
			}
        }
    }

	protected override void Remove(ProfileNode2 node)
    {
        if (node.identityComponent.IsLocal() && _liveFuelCells.ContainsKey(node.ID))
		{
            _liveFuelCells.Remove(node.ID);
			node.faceChangeEvent.GetFaceChanged().subscribers -= SwitchSubscribe;
		}
    }

    public void PhysicsTick(float deltaSec)
    {
		if (AngleState.IsFollowingTarget() && _liveFuelCells.Count > 0)
		{
			float depletionMultiplierModifier = 0;
			SteeringNode dangerNode;
			// Uses the steering node's own angle when it reports one; otherwise, or when there is
			// no steering node, falls back to the plain Y rotation checks.
			if (_group.QueryNode(_localPlayerID, out dangerNode))
			{
				if (dangerNode.cubeDepletionModifierComponent.customAngleUsed)
					depletionMultiplierModifier = DashableModifier(dangerNode.cubeDepletionModifierComponent.angleToStraight);
				else
					depletionMultiplierModifier = DashableModifier();
			}
			else
				depletionMultiplierModifier = DashableModifier();

			if (!AngleState.IsHorizontalDifferenceSignificant())
			{
				// Example: a spin of 2 about the up axis with factor -0.8 gives a torque of up *
				// -1.6, opposing the spin; a factor of 0 adds nothing.
				float rotateDirection = Vector3.Dot(_localPlayerRigidbody.angularVelocity, _localPlayerRigidbody.transform.up);
				Vector3 counterRotateAmount = _localPlayerRigidbody.transform.up * rotateDirection * depletionMultiplierModifier;

				_localPlayerRigidbody.AddTorque(counterRotateAmount, ForceMode.VelocityChange);
			}
		}
	}

	float DashableModifier()
	{
		float depletionMultiplierModifier = 0;
		// Below threshold 1 the damping is strongest, between 1 and 2 it is weaker, and above 2
		// there is none.
		if (!AngleState.IsYRotationAboveThreshold(1f))
			depletionMultiplierModifier = -0.8f;
		else if (!AngleState.IsYRotationAboveThreshold(2f))
			depletionMultiplierModifier = -0.5f;

		return depletionMultiplierModifier;
	}

	float DashableModifier(float cubeUpAngle)
	{
		float depletionMultiplierModifier = 0;
		if (!AngleState.IsRotationAboveThreshold(cubeUpAngle, 1f))
			depletionMultiplierModifier = -0.8f;
		else if (!AngleState.IsRotationAboveThreshold(cubeUpAngle, 2f))
			depletionMultiplierModifier = -0.5f;

		return depletionMultiplierModifier;
	}

    public IEngineNodeDB nodesDB { set { _group = value; } }

    Dictionary<int, ProfileNode2> _liveFuelCells = new Dictionary<int, ProfileNode2>();
    int _localPlayerID;
    Rigidbody _localPlayerRigidbody;
    IEngineNodeDB _group;
}
