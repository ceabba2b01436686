/*
 * Moves a rigidbody through a short powered hover. StartHover arms it, and each Step runs
 * whichever handler onFixedUpdate holds at the time. The first step picks a target height, sets up
 * a spring damper for position and a velocity damper for turning, turns gravity off and switches
 * to GenerateForces, which sets the body's velocities on every later step. When the spring has
 * settled and the upright turn has arrived, Resolve stops active movement and starts reporting
 * collisions, with AirTime, to step listeners. StopHover brings back the no-op step and the saved
 * gravity.
 */
using System;
using System.Runtime.CompilerServices;
using UnityEngine;
using Simulation;

internal class HoverController
{
	/// <summary>
	/// Takes its size from the body's own colliders. The handler starts as a no-op, so Step does
	/// nothing until StartHover is called.
	/// </summary>
	public HoverController(Rigidbody rigidbody)
	{
		this.onFixedUpdate = this.EndOfLife;
		this.Body = rigidbody;
		this.CalculateBottomPoint();
		this.collisionDetector = this.Body.gameObject.AddComponent<AlignmentRectifierCollisionDetection>();
	}

	/// <summary>
	/// The centre is the midpoint of the first two points and the radius is half their distance;
	/// any other points are ignored. Example: (0,0,0) and (2,0,0) give centre (1,0,0) and radius 1.
	/// </summary>
	protected HoverController(Rigidbody rigidbody, Vector3[] trianglePoints)
	{
		this.onFixedUpdate = this.EndOfLife;
		this.Body = rigidbody;
		this.CalculateBottomPoint(trianglePoints);
		this.collisionDetector = this.Body.gameObject.AddComponent<AlignmentRectifierCollisionDetection>();
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	public void AddStepListener(Action<float> act)
	{
		this.onMoveDetected = (Action<float>)Delegate.Combine(this.onMoveDetected, act);
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	public void RemoveStepListener(Action<float> act)
	{
		this.onMoveDetected = (Action<float>)Delegate.Remove(this.onMoveDetected, act);
	}

	/// <summary>
	/// Example: flyTime 2 with Radius 1 gives a horizontal strength of 1 and a vertical strength of
	/// about 1.571. The new handler runs on the next Step.
	/// </summary>
	public void StartHover(float flyTime)
	{
		this.flyTime = flyTime;
		this.CalculateForces();
		this.onFixedUpdate = new Action<float>(this.InitFixedUpdate);
		this.hasCollidedInFly = false;
		this.canMove = true;
		this.isDisabled = false;
	}

	/// <summary>
	/// Step never advances AirTime, so the caller must call this for the delay and turn timing to
	/// move forward.
	/// </summary>
	public void AdvanceAirTime(float time)
	{
		this.AirTime += time;
	}

	public void Step(float deltaTime)
	{
		this.onFixedUpdate(deltaTime);
	}

	public Vector3 GetLocalCenter()
	{
		return this.LocalCenter;
	}

	public float GetRadius()
	{
		return this.Radius;
	}

	public void ClearInput()
	{
		this.input = Vector3.zero;
	}

	public void PushForward()
	{
		this.input += Vector3.forward;
	}

	public void PushRight()
	{
		this.input += Vector3.right;
	}

	public void PushBackward()
	{
		this.input -= Vector3.forward;
	}

	public void PushLeft()
	{
		this.input -= Vector3.right;
	}

	private void CalculateForces()
	{
		float num = 2f * this.Radius / this.flyTime;
		this.horizontalInputStrength = num;
		this.verticalInputStrength = 3.1415927f / this.flyTime;
	}

	private void CalculateBottomPoint(Vector3[] trianglePoints)
	{
		Vector3 vector = (trianglePoints[0] + trianglePoints[1]) * 0.5f;
		this.Radius = Vector3.Distance(vector, trianglePoints[0]);
		this.LocalCenter = vector;
	}

	/// <summary>
	/// Merges the world bounds of each child collider that is not on the marker layer, starting
	/// from the first one. The radius is half the bounds diagonal, so a 2x2x2 box gives about
	/// 1.732, and the centre is kept in body-local space. With no colliders, both are zero.
	/// </summary>
	private void CalculateBottomPoint()
	{
		Collider[] componentsInChildren = this.Body.GetComponentsInChildren<Collider>();
		if (componentsInChildren.Length > 0)
		{
			Bounds bounds = new Bounds(Vector3.zero, Vector3.zero);
			for (int i = 0; i < componentsInChildren.Length; i++)
			{
				Collider collider = componentsInChildren[i];
				if (collider.gameObject.layer != LayerMasks.MarkerLayerIndex)
				{
					if (bounds.size.sqrMagnitude > 0f)
					{
						bounds.Encapsulate(collider.bounds);
					}
					else
					{
						bounds = collider.bounds;
					}
				}
			}
			this.Radius = (bounds.center - bounds.min).magnitude;
			this.LocalCenter = this.Body.transform.InverseTransformPoint(bounds.center);
		}
		else
		{
			this.LocalCenter = Vector3.zero;
			this.Radius = 0f;
		}
	}

	/// <summary>
	/// The target is 1.05 radii above the centre, lowered to an upward sphere-cast hit on a block
	/// within 10 radii. Example: flyTime 2, Radius 1 and no hit give delayTime 1 and a top speed of
	/// 1.05 / 0.5 = 2.1. apController is created here, before GenerateForces first uses it.
	/// </summary>
	private void InitFixedUpdate(float deltaTime)
	{
		Vector3 vector = this.Body.transform.TransformPoint(this.LocalCenter);
		Vector3 b = vector + Vector3.up * (this.Radius * 1.05f);
		float num;
		RaycastHit raycastHit;
		if (Physics.SphereCast(vector, this.Radius, Vector3.up, out raycastHit, 10f * this.Radius, 1 << LayerMasks.BlockLayerIndex))
		{
			Vector3 b2 = vector + Vector3.up * raycastHit.distance;
			if (b2.y < b.y)
			{
				b = b2;
			}
		}
		this.delayTime = this.flyTime * 0.5f;
		Vector3 vector2 = vector - b;
		num = vector2.magnitude / (this.delayTime - 0.5f);
		if (this.pdController == null)
		{
			this.pdController = new SpringDamper(num, 0.25f, deltaTime);
		}
		this.pdController.SetMaxSpeed(num);
		this.targetHeight = b.y;
		this.pdController.SetAnchor(b);
		this.pdController.AddSettledListener(new Action(this.DelayCompleted));
		this.RotateRocketMech(this.Body.transform.up, deltaTime, this.flyTime * 0.25f);
		this.AirTime = 0f;
		this.gravityWas = this.Body.useGravity;
		this.Body.useGravity = false;
		// Two completions are awaited: the spring settling and the upright turn arriving.
		this.feedbacksCounter = 2;
		this.GenerateForces(deltaTime);
		this.onFixedUpdate = new Action<float>(this.GenerateForces);
	}

	private void EndOfLife(float deltaTime)
	{
	}

	/// <summary>
	/// Eases forwardSpeed toward input times strength at a rate set by the spring's damping factor.
	/// Example: factor 0.5, step 0.02 and target 1 move it from 0 to 0.01.
	/// </summary>
	private Vector3 Translate(float deltaTime)
	{
		float d = this.input.z * this.horizontalInputStrength;
		float currentWeightNormalized = this.pdController.GetDampingFactor();
		this.forwardSpeed = this.forwardSpeed * (1f - currentWeightNormalized * deltaTime) + d * currentWeightNormalized * deltaTime;
		return this.Body.transform.forward * this.forwardSpeed;
	}

	private Vector3 Rotate(float deltaTime)
	{
		float d = this.input.x * this.verticalInputStrength;
		float currentWeightNormalized = this.pdController.GetDampingFactor();
		this.rotationSpeed = this.rotationSpeed * (1f - currentWeightNormalized * deltaTime) + d * currentWeightNormalized * deltaTime;
		return this.Body.transform.up * this.rotationSpeed;
	}

	/// <summary>
	/// While moving, the upright turn starts once the sphere stops overlapping blocks or armour, or
	/// once AirTime passes delayTime. After Resolve, the anchor sits ten radii below the centre to
	/// pull the body down. Only vertical velocity is damped, forward motion is added flat, tilt is
	/// steered away, and spin comes from input.
	/// </summary>
	private void GenerateForces(float deltaTime)
	{
		Vector3 a = Vector3.zero;
		Vector3 a2 = Vector3.zero;
		Vector3 b = this.Body.transform.TransformPoint(this.LocalCenter);
		if (this.canMove)
		{
			if (!this.hasCollidedInFly)
			{
				if (!Physics.CheckSphere(b, this.Radius, LayerMasks.BlockArmorMask))
				{
					this.hasCollidedInFly = true;
					this.RotateRocketMech(Vector3.up);
				}
				else if (this.AirTime > this.delayTime)
				{
					this.hasCollidedInFly = true;
					this.RotateRocketMech(Vector3.up);
				}
			}
			Vector3 position = new Vector3(b.x, this.targetHeight, b.z);
			this.pdController.SetAnchor(position);
			a = this.pdController.ComputeForce(b);
			a2 = this.apController.ComputeDrag(this.Body.transform.up, this.Body.transform.forward);
		}
		else
		{
			this.pdController.SetAnchor(b - Vector3.up * (this.Radius * 10f));
			a = this.pdController.ComputeForce(b);
		}
		Vector3 velocity = this.Body.velocity;
		velocity.x = 0f;
		velocity.z = 0f;
		a = this.pdController.SmoothDamp(a, velocity, deltaTime);
		Vector3 b2 = this.Translate(deltaTime);
		b2.y = 0f;
		a += b2;
		Vector3 torqueSum = this.Body.angularVelocity - this.Body.transform.up * Vector3.Dot(this.Body.angularVelocity, this.Body.transform.up);
		a2 = this.apController.Steer(a2, torqueSum, deltaTime);
		a2 += this.Rotate(deltaTime);
		// A VelocityChange of the difference from the current value makes the body's velocity
		// equal the computed one, whatever its mass.
		this.Body.AddForce(a - this.Body.velocity, ForceMode.VelocityChange);
		this.Body.AddTorque(a2 - this.Body.angularVelocity, ForceMode.VelocityChange);
	}

	/// <summary>
	/// The rate is the angle in radians divided by the duration, never below about 0.785. Turning
	/// toward the current up gives an angle of 0, so the floor applies.
	/// </summary>
	private void RotateRocketMech(Vector3 targetToRotate, float deltaTime, float rotationDuration)
	{
		float angleInRadians = Vector3.Angle(this.Body.transform.up, targetToRotate) * 3.1415927f / 180f;
		float num = Mathf.Max(angleInRadians / rotationDuration, 0.7853982f);
		if (this.apController == null)
		{
			this.apController = new VelocityDamper(num, 0.25f, deltaTime);
		}
		this.apController.SetMaxSpeed(num);
		this.apController.SetAxis(targetToRotate);
	}

	/// <summary>
	/// Spreads the turn over the time left before 0.75 of flyTime minus half a second, with a
	/// minimum of 0.25. Callers set hasCollidedInFly first, so the arrival listener is added at
	/// most once per hover.
	/// </summary>
	private void RotateRocketMech(Vector3 targetToRotate)
	{
		float num = this.flyTime * 0.75f - this.AirTime - 0.5f;
		num = Mathf.Max(num, 0.25f);
		float f = Vector3.Angle(this.Body.transform.up, targetToRotate);
		float num2 = f * 3.1415927f / 180f;
		float num3 = num2 / num;
		this.apController.SetAxis(Vector3.up);
		this.apController.SetMaxSpeed(num3);
		this.apController.SetAxis(targetToRotate);
		this.apController.AddArrivedListener(new Action(this.MinimalDelayCompleted));
	}

	/// <summary>
	/// If the spring settles before the turn has started, it starts the turn now so that the second
	/// completion can still arrive.
	/// </summary>
	private void DelayCompleted()
	{
		this.pdController.RemoveSettledListener(new Action(this.DelayCompleted));
		this.feedbacksCounter--;
		if (this.feedbacksCounter == 0)
		{
			this.Resolve();
		}
		else if (!this.hasCollidedInFly)
		{
			this.hasCollidedInFly = true;
			this.RotateRocketMech(Vector3.up);
		}
	}

	private void MinimalDelayCompleted()
	{
		this.apController.RemoveArrivedListener(new Action(this.MinimalDelayCompleted));
		this.feedbacksCounter--;
		if (this.feedbacksCounter == 0)
		{
			this.Resolve();
		}
	}

	/// <summary>
	/// Collisions are reported only from here on, and setting canMove to false makes GenerateForces
	/// pull the body down.
	/// </summary>
	private void Resolve()
	{
		this.canMove = false;
		this.collisionDetector.enabled = true;
		this.collisionDetector.OnCollisionDetected += this.NotifyStepListeners;
	}

	public bool IsIdle()
	{
		return this.isDisabled;
	}

	public virtual void StopHover()
	{
		this.collisionDetector.enabled = false;
		this.collisionDetector.OnCollisionDetected -= this.NotifyStepListeners;
		this.onFixedUpdate = new Action<float>(this.EndOfLife);
		this.Body.useGravity = this.gravityWas;
		this.isDisabled = true;
	}

	protected virtual void NotifyStepListeners()
	{
		this.onMoveDetected(this.AirTime);
	}

	private SpringDamper pdController;

	private VelocityDamper apController;

	protected Rigidbody Body;

	protected float Radius;

	private float flyTime;

	private float horizontalInputStrength;

	private float verticalInputStrength;

	protected Vector3 LocalCenter;

	private bool canMove;

	private bool hasCollidedInFly;

	private float targetHeight;

	protected float AirTime;

	private bool gravityWas;

	private int feedbacksCounter;

	private float delayTime;

	private Vector3 input;

	private float forwardSpeed;

	private float rotationSpeed;

	private bool isDisabled = true;

	private AlignmentRectifierCollisionDetection collisionDetector;

	private Action<float> onFixedUpdate;

	/// <summary>
	/// Starts as an empty delegate so NotifyStepListeners can call it without a null check.
	/// </summary>
	private Action<float> onMoveDetected = delegate(float b)
	{
	};
}
