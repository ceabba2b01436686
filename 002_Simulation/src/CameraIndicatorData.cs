/*
 * Exposes a serialized radius multiplier through IRadiusProvider.
 */
using UnityEngine;

internal class CameraIndicatorData : MonoBehaviour, IRadiusProvider {
	[SerializeField]
	float radiusMultiplier;

	public float GetRadiusMultiplier() {
		return radiusMultiplier;
	}
}
