using Mothership;
using Svelto.IoC;
using UnityEngine;

internal sealed class CubePlacementHelper
{
	[Inject]
	internal PlacementValidator placementValidator { private get; set; }

	[Inject]
	internal BuildModeProvider buildModeProvider { private get; set; }

	[Inject]
	internal BlockPool machineBuilder { private get; set; }

	[Inject]
	internal CubeWorld cubeWorld { private get; set; }

	public bool PlaceCube(GhostCube ghost, BuildCursorComponent cursor)
	{
		if (!this.placementValidator.CanPlace(ghost))
			return false;
		Quaternion rotation = ghost.GetFinalCubeRotation();
		Object.FindObjectOfType<StandardCubeLauncher>().FireCubeLauncher(ghost, cursor.targetCell, cursor.adjacentCell, rotation);
		if (this.buildModeProvider.IsMirrorEnabled())
			Object.FindObjectOfType<MirrorCubeLauncher>().FireCubeLauncher(ghost, cursor.targetCell, cursor.adjacentCell, rotation);
		return true;
	}

	public bool RemoveCube(BuildCursorComponent cursor)
	{
		CubeCell cell = this.cubeWorld.GetCubeEntry(cursor.adjacentCell);
		if (cell == null)
			return false;
		this.machineBuilder.DestroyCube(cell.GetBlock());
		return true;
	}
}
