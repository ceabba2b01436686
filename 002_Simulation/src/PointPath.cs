/*
 * Holds a path's points and whether it is drawn; a new path starts visible.
 */
using UnityEngine;

internal sealed class PointPath
{
	public Vector3[] Points;

	public bool IsVisible = true;
}
