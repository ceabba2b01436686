/*
 * Plain result holder: flags start false and every vector starts at zero until filled.
 */
using UnityEngine;

internal sealed class CubeTargetInfo
{
	public bool hasHit;
	public bool isValid;
	public CubeFace face;
	public bool isConnected;
	public bool isVertical;
	public Vector3 position = Vector3.zero;
	public Vector3 normal = Vector3.zero;
	public Vector3 offset = Vector3.zero;
	public Vector3 size = Vector3.zero;
}
