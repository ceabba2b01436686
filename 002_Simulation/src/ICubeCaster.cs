/*
 * Placement state for cube placement. Read-only checks report placement validity, space, grid
 * bounds, axis alignment and an Int3 displacement. Two flags can be set. SetGhostIntersects takes
 * three booleans whose names match the three ghostIntersects getters.
 */
using UnityEngine;

public interface ICubeCaster
{
	bool canPlace { get; }

	bool isAdjacentSuitableCube { get; }

	bool isEnoughSpace { get; }

	bool ghostIntersectsFloor { get; }

	bool outSideTheGrid { get; }

	bool axisAlligned { get; }

	Int3 displacement { get; }

	bool changingCube { get; set; }

	bool requiresMirrorMode { get; set; }

	bool ghostIntersectsCubes { get; }

	bool ghostIntersectsGhost { get; }

	void SetGhostIntersects(bool intersectsCubes, bool intersectsGhost, bool intersectsFloor);
}
