/*
 * At startup, keeps either the child Projector or the child Light, depending on the quality level.
 */
using System;
using UnityEngine;

internal sealed class LightSwitcher : MonoBehaviour
{
	private void Start()
	{
		// At quality level 2 or below, the Light is destroyed and the Projector is kept, set to
		// ignore the projectile hit layers. Above that level, the Projector is destroyed.
		if (QualitySettings.GetQualityLevel() <= 2)
		{
			Projector componentInChildren = base.GetComponentInChildren<Projector>();
			componentInChildren.ignoreLayers = LayerMasks.ProjectileHitMask;
			Light componentInChildren2 = base.GetComponentInChildren<Light>();
			UnityEngine.Object.Destroy(componentInChildren2);
		}
		else
		{
			UnityEngine.Object.Destroy(base.GetComponentInChildren<Projector>());
		}
	}
}
