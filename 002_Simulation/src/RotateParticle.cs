/*
 * Turns a particle system's start rotation by rotationRate degrees per second, starting from its
 * set value. When the object has no ParticleSystem, it logs an error and removes this component.
 */
using System;
using UnityEngine;


internal class RotateParticle : MonoBehaviour
{
	private ParticleSystem _particle;
	private float _currentRotation = 0;

	[Tooltip("Changes Start Rotation by rotationRate degrees per second")]
	public float rotationRate = 360f;


	private void Awake()
	{
		this._particle = base.GetComponent<ParticleSystem>();
		if (this._particle == null)
		{
			Utility.Console.LogError("Cannot rotate particles because the Particle System component has not been found", true);
			Destroy(this);
		}
		else
		{
			this._currentRotation = this._particle.startRotation * Mathf.Rad2Deg;
		}
	}


	private void Update()
	{
		// A negative rotationRate turns the other way, and the first loop below handles that case.
		this._currentRotation += this.rotationRate * Time.deltaTime;

		// make sure rotation stays in range 0f - 360f
		while (this._currentRotation < 0)
		{
			this._currentRotation += 360f;
		}
		// Wrapping keeps the value within 0 to 360; for example 350 plus 20 gives 370, which
		// becomes 10.
		while (this._currentRotation > 360f)
		{
			this._currentRotation -= 360f;
		}

		this._particle.startRotation = this._currentRotation * Mathf.Deg2Rad;
	}
}
