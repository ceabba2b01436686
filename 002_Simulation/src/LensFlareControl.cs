/*
 * Sets the lens flare to a random brightness between 0 and 2 every frame.
 */
using System;
using UnityEngine;

public class LensFlareControl : MonoBehaviour
{
	private void Update()
	{
		this.lensFlare.brightness = UnityEngine.Random.Range(0f, 2f);
	}

	public LensFlare lensFlare;
}
