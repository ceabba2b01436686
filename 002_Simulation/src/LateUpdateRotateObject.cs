/*
 * Rotates the object every LateUpdate around rotationVector scaled by speed.
 */
using UnityEngine;

public class LateUpdateRotateObject : MonoBehaviour
{
	private void Awake()
	{
		this._transform = base.transform;
	}

	private void LateUpdate()
	{
		// Scaling by deltaTime makes speed a per-second rate: with rotationVector (0,90,0) and
		// speed 1, the object turns 90 degrees per second.
		float num = Time.deltaTime * this.speed;
		this._transform.Rotate(this.rotationVector.x * num, this.rotationVector.y * num, this.rotationVector.z * num);
	}

	public Vector3 rotationVector;

	public float speed;

	private Transform _transform;
}
