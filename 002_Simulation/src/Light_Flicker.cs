/*
 * Changes the attached Light to a random intensity at a fixed interval, and disables itself when
 * there is no Light.
 */
using System;
using UnityEngine;

public class Light_Flicker : MonoBehaviour
{
	private void Start()
	{
		this.thisLight = base.GetComponent<Light>();
		if (this.thisLight == null)
		{
			base.enabled = false;
		}
	}

	private void Update()
	{
		this.timeSinceFlicker += Time.deltaTime;
		if (this.timeSinceFlicker >= this.flickerSpeed)
		{
			this.thisLight.intensity = UnityEngine.Random.Range(this.lowerIntensity, this.upperIntensity);
			// Subtracting instead of resetting keeps the leftover time: with flickerSpeed 0.01 and
			// a 0.025-second frame, the counter goes to 0.015 and the next frame changes the
			// intensity again. There is at most one change per frame.
			this.timeSinceFlicker -= this.flickerSpeed;
		}
	}

	private Light thisLight;

	private float timeSinceFlicker;

	[SerializeField]
	private float flickerSpeed = 0.01f;

	[SerializeField]
	private float lowerIntensity = 3f;

	[SerializeField]
	private float upperIntensity = 8f;
}
