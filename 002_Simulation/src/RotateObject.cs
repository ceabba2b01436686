/*
 * Spins this object each frame by rotationVector degrees per second about each axis, scaled by
 * frame time.
 */
using UnityEngine;

public class RotateObject : MonoBehaviour {

	/*
	* Rotating object option
	*/

	// Rotation vector
	public Vector3 rotationVector;
	
	// Update is called once per frame
	void Update () {
		this.transform.Rotate(rotationVector.x * Time.deltaTime,
			rotationVector.y * Time.deltaTime, rotationVector.z * Time.deltaTime);
	}
}
