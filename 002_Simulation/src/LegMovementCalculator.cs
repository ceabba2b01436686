/*
 * Derives a leg's movement tuning by blending a light and a heavy LegMovementData set, weighted by
 * where the leg's startValue falls between the light and heavy leg masses. Height and speed
 * getters return the blend directly, and jump height also multiplies it by the leg scale. Force
 * getters multiply the blend by startValue again. Nothing is cached, so a later SetLightLegMass or
 * SetLegScale changes every following result.
 */
using Simulation;
using UnityEngine;

internal sealed class LegMovementCalculator
{
	public LegMovementCalculator(CubeLeg leg)
	{
		_legData = leg.legData;
		_lightLegMovement = leg.lightLegMovement;
		_heavyLegMovement = leg.heavyLegMovement;
		_lightLegMass = leg.lightLegMass;
		_heavyLegMass = leg.heavyLegMass;
		// Scale starts at 1, so jump height equals the plain blend until SetLegScale changes it.
		SetLegScale(1f);
	}

	/// <summary>
	/// Mathf.InverseLerp clamps t to the range 0..1 and returns 0 when both masses are equal.
	/// Example: masses 10 and 30 with startValue 20 give t = 0.5, so a light value of 2 and a heavy
	/// value of 4 blend to 3.
	/// </summary>
	private float Interpolate(float light, float heavy)
	{
		float t = Mathf.InverseLerp(_lightLegMass, _heavyLegMass, _legData.startValue);
		return (1f - t) * light + t * heavy;
	}

	public void SetLightLegMass(float mass)
	{
		_lightLegMass = mass;
	}

	public float GetHeavyLegMass()
	{
		return _heavyLegMass;
	}

	public float GetLegScale()
	{
		return _legScale;
	}

	public void SetLegScale(float scale)
	{
		_legScale = scale;
	}

	public float GetIdealHeight()
	{
		return Interpolate(_lightLegMovement.idealHeight, _heavyLegMovement.idealHeight);
	}

	public float GetIdealCrouchingHeight()
	{
		return Interpolate(_lightLegMovement.idealCrouchingHeight, _heavyLegMovement.idealCrouchingHeight);
	}

	public float GetIdealHeightRange()
	{
		return Interpolate(_lightLegMovement.idealHeightRange, _heavyLegMovement.idealHeightRange);
	}

	public float GetJumpHeight()
	{
		return Interpolate(_lightLegMovement.jumpHeight, _heavyLegMovement.jumpHeight) * GetLegScale();
	}

	/// <summary>
	/// Continuing the Interpolate example, startValue 20 times a blended 3 gives 60. The same
	/// scaling applies to every force getter below.
	/// </summary>
	public float GetMaxUpwardsForce()
	{
		return _legData.startValue * Interpolate(_lightLegMovement.maxUpwardsForce, _heavyLegMovement.maxUpwardsForce);
	}

	public float GetMaxLateralForce()
	{
		return _legData.startValue * Interpolate(_lightLegMovement.maxLateralForce, _heavyLegMovement.maxLateralForce);
	}

	public float GetMaxTurningForce()
	{
		return _legData.startValue * Interpolate(_lightLegMovement.maxTurningForce, _heavyLegMovement.maxTurningForce);
	}

	public float GetMaxDampingForce()
	{
		return _legData.startValue * Interpolate(_lightLegMovement.maxDampingForce, _heavyLegMovement.maxDampingForce);
	}

	public float GetMaxStoppedForce()
	{
		return _legData.startValue * Interpolate(_lightLegMovement.maxStoppedForce, _heavyLegMovement.maxStoppedForce);
	}

	public float GetMaxNewStoppedForce()
	{
		return _legData.startValue * Interpolate(_lightLegMovement.maxNewStoppedForce, _heavyLegMovement.maxNewStoppedForce);
	}

	public float GetMovingTooFastForce()
	{
		return _legData.startValue * Interpolate(_lightLegMovement.movingTooFastForce, _heavyLegMovement.movingTooFastForce);
	}

	public float GetUpwardsDampingForce()
	{
		return _legData.startValue * Interpolate(_lightLegMovement.upwardsDampingForce, _heavyLegMovement.upwardsDampingForce);
	}

	public float GetLateralDampForce()
	{
		return _legData.startValue * Interpolate(_lightLegMovement.lateralDampForce, _heavyLegMovement.lateralDampForce);
	}

	public float GetSwaggerForce()
	{
		return _legData.startValue * Interpolate(_lightLegMovement.swaggerForce, _heavyLegMovement.swaggerForce);
	}

	/// <summary>
	/// Speeds are only blended, with no startValue factor.
	/// </summary>
	public float GetMaxLateralSpeed()
	{
		return Interpolate(_lightLegMovement.maxLateralSpeed, _heavyLegMovement.maxLateralSpeed);
	}

	public float GetMaxWorkingSpeed()
	{
		return Interpolate(_lightLegMovement.maxWorkingSpeed, _heavyLegMovement.maxWorkingSpeed);
	}

	private CubeLeg.LegData _legData;

	private Simulation.LegMovementData _lightLegMovement;

	private Simulation.LegMovementData _heavyLegMovement;

	private float _lightLegMass;

	private float _heavyLegMass;

	private float _legScale;
}
