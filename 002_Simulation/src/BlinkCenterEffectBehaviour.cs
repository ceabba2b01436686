/*
 * Ties the particle effect to this object's active state: enabling shows the renderer and plays,
 * and disabling hides it and stops.
 */
using UnityEngine;

public class BlinkCenterEffectBehaviour : MonoBehaviour {
    private ParticleSystem _particleSystem;
    private ParticleSystemRenderer _particleSystemRenderer;

	void Awake() {
		_particleSystem = GetComponent<ParticleSystem>();
		_particleSystemRenderer = GetComponent<ParticleSystemRenderer>();
	}

	void OnEnable() {
		_particleSystemRenderer.enabled = true;
		_particleSystem.Play();
	}

	void OnDisable() {
		_particleSystemRenderer.enabled = false;
		_particleSystem.Stop();
	}
}
