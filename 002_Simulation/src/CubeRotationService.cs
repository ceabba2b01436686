using Mothership;
using UnityEngine;

internal sealed class CubeRotationService
{
	public void Rotate(GhostCube ghost, float direction)
	{
		ghost.rotation = Quaternion.AngleAxis(90f * Mathf.Sign(direction), ghost.cubeUp) * ghost.rotation;
	}
}
