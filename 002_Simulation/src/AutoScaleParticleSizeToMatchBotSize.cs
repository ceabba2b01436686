/*
 * Resizes this effect and its particles' start sizes to the parent's collider bounds. Awake takes
 * the first mesh renderer's x extent as the current size. Each OnEnable rescales by the ratio of
 * the parent's size to that size.
 */
using UnityEngine;

public class AutoScaleParticleSizeToMatchBotSize : MonoBehaviour {
    private float _size;
    private ParticleSystem[] _particleSystems;

	void Awake() {
		MeshRenderer[] meshRenderers = GetComponentsInChildren<MeshRenderer>(true);
		_particleSystems = GetComponentsInChildren<ParticleSystem>();
		_size = meshRenderers[0].bounds.extents.x;
	}

	void OnEnable() {
		Transform transform = base.transform.parent;
		if (transform != null) {
			GameObject gameObject = transform.gameObject;
			Collider[] colliders = gameObject.GetComponentsInChildren<Collider>();
			Bounds boundsColliders = new Bounds(Vector3.zero, Vector3.zero);

			for (int i = 0; i < colliders.Length; i++) {
				Collider collider = colliders[i];

				if (collider.gameObject.layer != LayerMasks.MarkerLayerIndex) {
					// The first collider replaces the zero-size box, so the origin is not pulled
					// into the bounds. Colliders on the marker layer are skipped.
					if (boundsColliders.size.sqrMagnitude > 0.0f) {
						boundsColliders.Encapsulate(collider.bounds);
					} else {
						boundsColliders = collider.bounds;
					}
				}
			}

			float sizeParent = (boundsColliders.center - boundsColliders.min).magnitude;

			if (sizeParent > 0) {
				// The new size is stored, so a size of 1 with a parent of 2 doubles the scale, and
				// a later enable at 2 keeps it.
				float scaleMultiplier = sizeParent / _size;

				Vector3 scale = base.transform.localScale;
				scale *= scaleMultiplier;
				base.transform.localScale = scale;

				for (int j = 0; j < _particleSystems.Length; j++) {
					_particleSystems[j].startSize *= scaleMultiplier;
				}

				_size = sizeParent;
			}
		}
	}
}
