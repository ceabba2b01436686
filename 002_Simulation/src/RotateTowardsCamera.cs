/*
 * Each frame rolls the object about its facing direction so that its up axis leans toward the main
 * camera, which is looked up each time the component is enabled.
 */
using UnityEngine;

internal class RotateTowardsCamera : MonoBehaviour
{
	private Transform _t;
	private Transform _mainCamera;

	public Vector3 localForward = Vector3.forward;


	void Awake() {
		_t = transform;
	}

	void OnEnable() {
		_mainCamera = Camera.main.transform;
	}

	void Update() {
		Vector3 thisPosition = _t.position;
		// With the default localForward, inFront lies on the current forward, so LookAt keeps the
		// heading and changes only the roll.
		Vector3 inFront = thisPosition + _t.rotation * localForward;
		Vector3 toCamera = _mainCamera.position - thisPosition;
		
		_t.LookAt(inFront,toCamera);
	}
}
