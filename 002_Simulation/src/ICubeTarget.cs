using System.Collections.Generic;
using Simulation;
using UnityEngine;

internal abstract class ICubeTarget
{
	protected readonly List<CubeLeg> Legs = new List<CubeLeg>();

	protected CubeLegAnimator LegAnimator;

	protected int GroundMask = LayerMasks.GroundContactMask;

	private readonly Dictionary<CubeLeg, LegMovementCalculator> _calculators = new Dictionary<CubeLeg, LegMovementCalculator>();

	public abstract void UpdateBody(float deltaTime);

	public abstract void UpdateLegs(float deltaTime);

	public virtual void OnLegAdded(CubeLeg leg)
	{
		if (Legs.Contains(leg))
		{
			return;
		}
		if (leg.movement.body == null)
		{
			leg.movement.body = leg.GetComponentInParent<Rigidbody>();
		}
		Legs.Add(leg);
		_calculators[leg] = new LegMovementCalculator(leg);
		if (LegAnimator != null)
		{
			LegAnimator.AddLeg(leg);
		}
	}

	public virtual void OnLegRemoved(CubeLeg leg)
	{
		if (!Legs.Remove(leg))
		{
			return;
		}
		_calculators.Remove(leg);
		if (LegAnimator != null)
		{
			LegAnimator.RemoveLeg(leg);
		}
	}

	public virtual void OnLegsReset()
	{
		for (int i = 0; i < Legs.Count; i++)
		{
			CubeLeg leg = Legs[i];
			leg.legData.isGrounded = false;
			leg.legData.isReady = false;
			leg.legData.timer = 0f;
			leg.legGraphics.isStepping = false;
			leg.legGraphics.isSliding = false;
			leg.legGraphics.isRetracted = false;
			leg.legGraphics.canStep = true;
		}
	}

	protected void UpdateLegTarget(CubeLeg leg, float deltaTime)
	{
		LegMovementCalculator calculator = _calculators[leg];
		float reach = calculator.GetIdealHeight() + calculator.GetIdealHeightRange() + leg.validLegRadius;
		Vector3 down = -leg.up;
		RaycastHit hit;
		if (Physics.Raycast(leg.position, down, out hit, reach, GroundMask))
		{
			leg.legData.isGrounded = true;
			leg.legData.footNormalDirection = hit.normal;
			leg.legData.idealFootPosition = hit.point;
			leg.exactFootPosition = hit.point;
		}
		else
		{
			leg.legData.isGrounded = false;
			leg.legData.footNormalDirection = leg.up;
			leg.legData.idealFootPosition = leg.position + down * calculator.GetIdealHeight();
			leg.exactFootPosition = leg.legData.idealFootPosition;
		}
		if (leg.legData.timer > 0f)
		{
			leg.legData.timer = Mathf.Max(0f, leg.legData.timer - deltaTime);
		}
		if (leg.movement.body != null)
		{
			leg.legData.startValue = leg.movement.body.mass / Legs.Count;
		}
		leg.legData.speed = leg.movement.GetSpeed();
		leg.legData.isReady = true;
	}

	protected void UpdateLegPhysics(CubeLeg leg, float deltaTime)
	{
		Rigidbody body = leg.movement.body;
		if (body == null || !leg.legData.IsGrounded())
		{
			return;
		}
		LegMovementCalculator calculator = _calculators[leg];
		Vector3 normal = leg.legData.footNormalDirection;
		float height = Vector3.Dot(leg.position - leg.exactFootPosition, normal);
		float idealHeight = leg.legGraphics.isCrouching ? calculator.GetIdealCrouchingHeight() : calculator.GetIdealHeight();
		Vector3 velocity = body.velocity + Vector3.Cross(body.angularVelocity, leg.position - body.worldCenterOfMass);
		float normalSpeed = Vector3.Dot(velocity, normal);
		float range = Mathf.Max(calculator.GetIdealHeightRange(), 0.0001f);
		float upwards = Mathf.Clamp01((idealHeight - height) / range) * calculator.GetMaxUpwardsForce();
		float damping = Mathf.Clamp(-normalSpeed * calculator.GetUpwardsDampingForce(), -calculator.GetMaxDampingForce(), calculator.GetMaxDampingForce());
		Vector3 lateralVelocity = velocity - normal * normalSpeed;
		Vector3 lateral = Vector3.ClampMagnitude(-lateralVelocity * calculator.GetLateralDampForce(), calculator.GetMaxLateralForce());
		body.AddForceAtPosition(normal * (upwards + damping) + lateral, leg.position);
	}
}
