using System.Collections.Generic;
using Simulation;
using UnityEngine;

namespace Common
{
	internal abstract class MechInputHandler
	{
		private const float GroundCheckDistance = 1.5f;

		protected readonly GameObject root;

		protected readonly TargetHandlerRegistry machineRegistry;

		protected readonly CubeVisual input;

		protected readonly int groundMask;

		protected readonly List<CubeMechLeg> legs = new List<CubeMechLeg>();

		protected int entityId;

		protected bool isActive = true;

		protected MechInputHandler(GameObject root, TargetHandlerRegistry machineRegistry, CubeVisual input, int groundMask)
		{
			this.root = root;
			this.machineRegistry = machineRegistry;
			this.input = input;
			this.groundMask = groundMask;
		}

		public virtual void Initialize(int entityId)
		{
			this.entityId = entityId;
		}

		public virtual void Tick(float deltaSec)
		{
			bool crouch = this.isActive && this.input != null && this.input.moveDown;
			bool jump = this.isActive && this.input != null && this.input.moveUpwards;
			for (int i = 0; i < this.legs.Count; i++)
			{
				CubeMechLeg leg = this.legs[i];
				if (leg == null || leg.legGraphics.isEnabled == false)
				{
					continue;
				}
				leg.UpdateCachedValues();
				leg.legGraphics.isCrouching = crouch;
				leg.legGraphics.isJumping = jump && leg.legData.IsGrounded();
			}
		}

		public virtual void PhysicsTick(float deltaSec)
		{
			for (int i = 0; i < this.legs.Count; i++)
			{
				CubeMechLeg leg = this.legs[i];
				if (leg == null || leg.T == null)
				{
					continue;
				}
				RaycastHit hit;
				if (Physics.Raycast(leg.position, Vector3.down, out hit, GroundCheckDistance, this.groundMask))
				{
					leg.legData.isGrounded = true;
					leg.legData.footNormalDirection = hit.normal;
					leg.legData.idealFootPosition = hit.point;
				}
				else
				{
					leg.legData.isGrounded = false;
					leg.legData.footNormalDirection = Vector3.up;
					leg.legData.idealFootPosition = leg.position + Vector3.down * GroundCheckDistance;
				}
				if (leg.legData.timer > 0f)
				{
					leg.legData.timer = Mathf.Max(0f, leg.legData.timer - deltaSec);
				}
				leg.legData.isReady = true;
			}
		}

		public void SetActive(bool active)
		{
			this.isActive = active;
			if (!active)
			{
				this.ResetInput();
			}
		}

		public virtual void ResetInput()
		{
			for (int i = 0; i < this.legs.Count; i++)
			{
				CubeMechLeg leg = this.legs[i];
				leg.legData.isGrounded = false;
				leg.legData.isReady = false;
				leg.legData.timer = 0f;
				leg.legGraphics.isStepping = false;
				leg.legGraphics.isCrouching = false;
				leg.legGraphics.isJumping = false;
				leg.legGraphics.canStep = true;
			}
		}

		public virtual void ApplyLegStep(CubeMechLeg leg)
		{
			if (!this.legs.Contains(leg))
			{
				leg.UpdateCachedValues();
				this.legs.Add(leg);
			}
		}

		public virtual void HandleLegInput(CubeMechLeg leg)
		{
			this.legs.Remove(leg);
		}
	}
}
