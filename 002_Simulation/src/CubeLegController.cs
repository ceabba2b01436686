using Simulation;
using UnityEngine;

internal sealed class CubeLegController : ICubeTarget
{
	private readonly CubeVisual _input;

	public CubeLegController(GameObject root, CubeVisual input, int groundMask, CubeDataProvider cubeData, ActionRegistry stunObserver)
	{
		Rigidbody body = root.GetComponentInChildren<Rigidbody>();
		this.LegAnimator = new CubeLegAnimator(body.gameObject);
		this.GroundMask = groundMask;
		this._input = input;
	}

	public CubeLegController(GameObject root, CubeVisual input, int groundMask, ActionRegistry stunObserver)
		: this(root, input, groundMask, null, stunObserver)
	{
	}

	public override void UpdateBody(float deltaTime)
	{
		if (this.Legs.Count <= 0)
		{
			return;
		}
		bool crouch = this._input != null && this._input.moveDown;
		bool jump = this._input != null && this._input.moveUpwards;
		for (int i = 0; i < this.Legs.Count; i++)
		{
			CubeLeg leg = this.Legs[i];
			leg.legGraphics.isCrouching = crouch;
			leg.legGraphics.isJumping = jump && leg.legData.IsGrounded();
		}
		this.LegAnimator.Update(deltaTime);
	}

	public override void UpdateLegs(float deltaTime)
	{
		if (this.Legs.Count <= 0)
		{
			return;
		}
		for (int i = 0; i < this.Legs.Count; i++)
		{
			CubeLeg leg = this.Legs[i];
			if (leg.T == null)
			{
				continue;
			}
			if (!leg.isHidden)
			{
				leg.UpdateCachedValues();
				this.UpdateLegTarget(leg, deltaTime);
				this.UpdateLegPhysics(leg, deltaTime);
			}
		}
	}
}
