/*
 * Holds two drag settings per object, a starting speed and a deceleration multiplier.
 */
using UnityEngine;

internal sealed class RobotDragData : MonoBehaviour
{
	public float dragStartSpeed = 20f;
	public float dragDecelerationMultiplier = 5f;
}
