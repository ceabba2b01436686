/*
 * Each frame, even in edit mode, sets every target's local rotation to Rotation degrees about
 * Axis, so inspector edits show up in the editor.
 */
using UnityEngine;

[ExecuteInEditMode]
internal sealed class RotateTransform: MonoBehaviour
{
	public float Rotation;
	public Vector3 Axis = Vector3.forward;
	public Transform[] TargetTransforms;

	private void Update()
	{
		foreach (Transform target in this.TargetTransforms)
		{
			target.localRotation = Quaternion.AngleAxis(this.Rotation, this.Axis);
		}
	}
}
