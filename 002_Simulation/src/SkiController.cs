/*
 * Drives a machine's skis from player input. Initialize collects the CubeSki components under the
 * rigidbody and registers with the ticker only if any exist. Tick turns the horizontal axis into
 * steer flags, and PhysicsTick then updates ground contact, steer angles, drag, friction and
 * turning torque, forward torque and audio, in that order. Stun events and the alignment rectifier
 * switch steering off and on, and clearing the flags lets the skis drift back to straight.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using Simulation;
using Simulation.Hardware.Movement;
using Svelto.ES.Legacy;
using Svelto.Observer;
using Svelto.Ticker;

internal sealed class SkiController : IComponent, IPhysicallyTickable, ITickable, ITickableBase, IAlignmentRectifierListener
{
	public void Initialize(Rigidbody rigidbody, CubeVisual visual, ITicker ticker, ActionRegistry actions)
	{
		CubeSki[] componentsInChildren = rigidbody.GetComponentsInChildren<CubeSki>();
		// With no skis nothing is stored or registered, so this object is never ticked.
		if (componentsInChildren.Length == 0)
		{
			return;
		}
		this.skis.AddRange(componentsInChildren);
		this.visual = visual;
		this.body = rigidbody;
		this.bodyTransform = rigidbody.GetComponent<Transform>();
		ticker.Add(this);
		this.audioController = new SkiAudioController(this.body, componentsInChildren);
		actions.AddAction<MachineStunnedData>(new ObserverAction<MachineStunnedData>(this.OnMachineStunned));
	}

	private void OnMachineStunned(ref MachineStunnedData data)
	{
		if (data.isStunned)
		{
			this.DisableSteering();
		}
		else
		{
			this.EnableSteering();
		}
	}

	public void AlignmentRectifierStarted()
	{
		this.DisableSteering();
	}

	private void DisableSteering()
	{
		// Clearing both flags makes UpdateSteering return every ski toward zero while steering is
		// off.
		this.steeringEnabled = false;
		this.steerRight = false;
		this.steerLeft = false;
	}

	public void AlignmentRectifierEnded()
	{
		this.EnableSteering();
	}

	private void EnableSteering()
	{
		this.steeringEnabled = true;
	}

	public void Tick(float deltaTime)
	{
		if (this.steeringEnabled)
		{
			// A zero axis sets neither flag, which also recentres the skis.
			this.steerRight = (this.visual.horizontalAxis > 0f);
			this.steerLeft = (this.visual.horizontalAxis < 0f);
		}
	}

	public void PhysicsTick(float deltaTime)
	{
		if (this.body == null)
		{
			return;
		}
		// Destroyed skis compare equal to null under Unity's object equality, so they are pruned
		// before use.
		this.skis.RemoveAll(ski => ski == null);
		// Ground contact runs first because drag, ski forces and forward input act only on skis it
		// marks as powered.
		this.UpdateGroundContact();
		this.UpdateSteering(deltaTime);
		this.ApplyDrag();
		this.ApplySkiForces();
		this.ApplyForwardInput();
		this.audioController.UpdateAudio(deltaTime);
	}

	private void UpdateGroundContact()
	{
		for (int i = 0; i < this.skis.Count; i++)
		{
			CubeSki cubeSki = this.skis[i];
			// A ski is powered when it is active and a 0.4-unit ray along the body's down
			// direction hits the ArmorConnectorMask layers.
			cubeSki.PhysicsState.isPowered = (cubeSki.gameObject.activeSelf && Physics.Raycast(cubeSki.CachedTransform.position, -this.bodyTransform.up, 0.4f, LayerMasks.ArmorConnectorMask));
		}
	}

	private void UpdateSteering(float deltaTime)
	{
		// Exactly one set flag turns the skis; both or neither return them toward straight.
		if (this.steerRight != this.steerLeft)
		{
			float num = 0f;
			if (this.steerRight)
			{
				num = 1f;
			}
			else if (this.steerLeft)
			{
				num = -1f;
			}
			num *= deltaTime;
			for (int i = 0; i < this.skis.Count; i++)
			{
				CubeSki cubeSki = this.skis[i];
				if (cubeSki.gameObject.activeSelf)
				{
					float laa = cubeSki.PhysicsState.steerAngle;
					float maxSteerAngle = cubeSki.maxSteerAngle;
					// The angle changes by steerDegreesPerSec per second, reversed for
					// backOfMachine skis, and is clamped to ±maxSteerAngle. Example: 90 degrees
					// per second at deltaTime 0.02 adds 1.8 degrees per tick.
					float num2 = num * cubeSki.steerDegreesPerSec;
					if (cubeSki.backOfMachine)
					{
						num2 *= -1f;
					}
					cubeSki.PhysicsState.SetSteer(Mathf.Clamp(laa + num2, -maxSteerAngle, maxSteerAngle));
				}
			}
		}
		else
		{
			for (int j = 0; j < this.skis.Count; j++)
			{
				CubeSki cubeSki2 = this.skis[j];
				if (cubeSki2.gameObject.activeSelf)
				{
					float laa2 = cubeSki2.PhysicsState.steerAngle;
					float num3 = deltaTime * cubeSki2.steerDegreesPerSec;
					// Recentres at the same rate and snaps to zero once within one step, so the
					// angle never overshoots. Example: 1 degree with a 1.8-degree step goes
					// straight to 0.
					if (Mathf.Abs(laa2) > num3)
					{
						cubeSki2.PhysicsState.SetSteer(laa2 - num3 * Mathf.Sign(laa2));
					}
					else
					{
						cubeSki2.PhysicsState.SetSteer(0f);
					}
				}
			}
		}
	}

	private void ApplySkiForces()
	{
		int num = 0;
		for (int i = 0; i < this.skis.Count; i++)
		{
			if (this.skis[i].gameObject.activeSelf)
			{
				num++;
			}
		}
		// Counting active skis avoids a division by zero and gives each ski its share of the mass.
		if (num == 0)
		{
			return;
		}
		Vector3 normalized = this.body.velocity;
		// Velocity is normalised only above 1, so below unit speed the friction shrinks with speed
		// instead of jumping to full strength.
		if (normalized.sqrMagnitude > 1f)
		{
			normalized.Normalize();
		}
		Vector3 forward = this.bodyTransform.forward;
		float num2 = this.body.mass / (float)num;
		float num3 = Mathf.Clamp01(this.body.velocity.sqrMagnitude);
		for (int j = 0; j < this.skis.Count; j++)
		{
			CubeSki cubeSki = this.skis[j];
			if (cubeSki.PhysicsState.isPowered)
			{
				Vector3 position = cubeSki.CachedTransform.position;
				// t blends the light and heavy presets by body mass: 0 at or below lightMass and 1
				// at or above heavyMass.
				float t = Mathf.Clamp01((this.body.mass - cubeSki.lightMass) / (cubeSki.heavyMass - cubeSki.lightMass));
				Quaternion quaternion = Quaternion.Euler(Vector3.up * cubeSki.PhysicsState.steerAngle);
				Vector3 vector = quaternion * forward;
				float num4 = Vector3.Dot(normalized, vector);
				if (Mathf.Abs(num4) > 0.001f)
				{
					// Friction opposes motion along the steered ski heading and is scaled by how
					// closely the velocity lines up with that heading.
					float num5 = num4 * ((1f - t) * cubeSki.lightForces.forwardFrictionPerMass + t * cubeSki.heavyForces.forwardFrictionPerMass);
					Vector3 force = vector * num5 * num2;
					this.body.AddForceAtPosition(-force, position);
					Debug.DrawRay(position, -force * 0.01f, Color.magenta, 0f, true);
				}
				if (cubeSki.PhysicsState.steerAngle != 0f)
				{
					// Turning torque grows with the steer angle in radians, with squared speed
					// clamped to 1, and with the ski's distance from the centre of mass. It is
					// applied as acceleration about the body's up axis.
					float d = cubeSki.PhysicsState.steerAngle * 0.0174532924f * num3 * Vector3.Distance(position, this.body.worldCenterOfMass);
					this.body.AddTorque(this.body.transform.up * d, ForceMode.Acceleration);
					Debug.DrawRay(position, Vector3.up * d * 0.01f, Color.cyan);
				}
			}
		}
	}

	private void ApplyDrag()
	{
		for (int i = 0; i < this.skis.Count; i++)
		{
			CubeSki cubeSki = this.skis[i];
			if (cubeSki.PhysicsState.isPowered)
			{
				float num = 0f;
				float num2 = 1f;
				float num3 = 1f;
				float num4 = 8f;
				float num5 = 10f;
				// Drag settings come from the light preset at or below lightMass, from the heavy
				// preset at or above heavyMass, and from a linear blend in between.
				if (this.body.mass <= cubeSki.lightMass)
				{
					num = cubeSki.lightForces.stopped.drag;
					num2 = cubeSki.lightForces.intended.drag;
					num3 = cubeSki.lightForces.full.drag;
					num4 = cubeSki.lightForces.intendedSpeed;
					num5 = cubeSki.lightForces.fullSpeed;
				}
				else if (this.body.mass >= cubeSki.heavyMass)
				{
					num = cubeSki.heavyForces.stopped.drag;
					num2 = cubeSki.heavyForces.intended.drag;
					num3 = cubeSki.heavyForces.full.drag;
					num4 = cubeSki.heavyForces.intendedSpeed;
					num5 = cubeSki.heavyForces.fullSpeed;
				}
				else
				{
					float num6 = (this.body.mass - cubeSki.lightMass) / (cubeSki.heavyMass - cubeSki.lightMass);
					num = cubeSki.lightForces.stopped.drag + num6 * (cubeSki.heavyForces.stopped.drag - cubeSki.lightForces.stopped.drag);
					num2 = cubeSki.lightForces.intended.drag + num6 * (cubeSki.heavyForces.intended.drag - cubeSki.lightForces.intended.drag);
					num3 = cubeSki.lightForces.full.drag + num6 * (cubeSki.heavyForces.full.drag - cubeSki.lightForces.full.drag);
					num4 = cubeSki.lightForces.intendedSpeed + num6 * (cubeSki.heavyForces.intendedSpeed - cubeSki.lightForces.intendedSpeed);
					num5 = cubeSki.lightForces.fullSpeed + num6 * (cubeSki.heavyForces.fullSpeed - cubeSki.lightForces.fullSpeed);
				}
				// Forward speed picks the drag. Below intendedSpeed it blends from stopped to
				// intended drag, up to fullSpeed it blends from intended to full drag, and beyond
				// that it uses full drag. Example: intended 8, full 10 and speed 9 give t = 0.5,
				// midway between intended and full drag.
				float num7 = Mathf.Abs(Vector3.Dot(this.bodyTransform.forward, this.body.velocity));
				float num8 = 0f;
				if (num7 >= num5)
				{
					num8 = num3;
				}
				else if (num7 >= num4)
				{
					float t = (num7 - num4) / (num5 - num4);
					num8 = num2 + t * (num3 - num2);
				}
				else
				{
					float t2 = num7 / num4;
					num8 = num + t2 * (num2 - num);
				}
				// Drag acts against the velocity once per powered ski, so more grounded skis add
				// more drag. A zero velocity normalises to zero and adds no force.
				Vector3 force = -this.body.velocity.normalized;
				this.body.AddForce(force * num8);
				Debug.DrawRay(cubeSki.transform.position, force * num8 * 0.01f, Color.blue, 0f, true);
			}
		}
	}

	private void ApplyForwardInput()
	{
		for (int i = 0; i < this.skis.Count; i++)
		{
			CubeSki cubeSki = this.skis[i];
			if (cubeSki.PhysicsState.isPowered)
			{
				// A zero forward axis leaves SetTorque uncalled for that tick.
				if (this.visual.forwardAxis != 0f)
				{
					cubeSki.PhysicsState.SetTorque(this.visual.forwardAxis);
				}
			}
		}
	}

	private CubeVisual visual;

	private Rigidbody body;

	private Transform bodyTransform;

	private bool steerRight;

	private bool steerLeft;

	private List<CubeSki> skis = new List<CubeSki>();

	private SkiAudioController audioController;

	/// <summary>
	/// Starts true, so steering works until a stun or the alignment rectifier turns it off.
	/// </summary>
	private bool steeringEnabled = true;
}
