/*
 * Answers face questions about a PersistentCubeData: which faces are selectable or occluding,
 * which face a direction meets after the cube is rotated, and whether a connection point faces a
 * direction. The alignment helper reduces a direction to a single face with a dot-product test
 * against faceThreshold, then reads that face's flag through IsOccludingFace. Directions lying
 * between axes match no face and yield false.
 */
using UnityEngine;

internal static class CubeExtensions
{
	/// <summary>
	/// Cosine limit for counting a direction as one face: 0.95 accepts directions within about 18
	/// degrees of an axis.
	/// </summary>
	private static float faceThreshold = 0.95f;

	public static bool IsSelectableFace(this PersistentCubeData cube, CubeFace face)
	{
		CubeFace cubeFace = face;
		switch (cubeFace)
		{
		case CubeFace.Back:
			return cube.selectableFaces.back;
		case CubeFace.Front:
			return cube.selectableFaces.front;
		case CubeFace.Up:
			return cube.selectableFaces.up;
		case CubeFace.Down:
			return cube.selectableFaces.down;
		case CubeFace.Left:
			return cube.selectableFaces.left;
		// Any value not listed, not only Right, falls through to the right-face flag.
		default:
			return cube.selectableFaces.right;
		}
	}

	public static bool IsOccludingFace(this PersistentCubeData cube, CubeFace face)
	{
		CubeFace cubeFace = face;
		switch (cubeFace)
		{
		case CubeFace.Back:
			return cube.occludingFaces.back;
		case CubeFace.Front:
			return cube.occludingFaces.front;
		case CubeFace.Up:
			return cube.occludingFaces.up;
		case CubeFace.Down:
			return cube.occludingFaces.down;
		case CubeFace.Left:
			return cube.occludingFaces.left;
		case CubeFace.Right:
			return cube.occludingFaces.right;
		default:
			return false;
		}
	}

	public static bool IsOccludingFaceAligned(this PersistentCubeData cube, Quaternion rotation, Vector3 direction)
	{
		// Axes are tested in the order up, forward, right, and the first that passes decides.
		// Example: identity rotation and direction (0,-1,0) give a dot of -1 with up, which is
		// below -0.95, so the Down flag is returned.
		float num = Vector3.Dot(rotation * Vector3.up, direction);
		if (num > CubeExtensions.faceThreshold)
		{
			return cube.IsOccludingFace(CubeFace.Up);
		}
		if (num < -CubeExtensions.faceThreshold)
		{
			return cube.IsOccludingFace(CubeFace.Down);
		}
		num = Vector3.Dot(rotation * Vector3.forward, direction);
		if (num > CubeExtensions.faceThreshold)
		{
			return cube.IsOccludingFace(CubeFace.Front);
		}
		if (num < -CubeExtensions.faceThreshold)
		{
			return cube.IsOccludingFace(CubeFace.Back);
		}
		num = Vector3.Dot(rotation * Vector3.right, direction);
		if (num > CubeExtensions.faceThreshold)
		{
			return cube.IsOccludingFace(CubeFace.Right);
		}
		if (num < -CubeExtensions.faceThreshold)
		{
			return cube.IsOccludingFace(CubeFace.Left);
		}
		return false;
	}

	public static bool HasConnectionPointFacing(this PersistentCubeData cube, Quaternion rotation, Vector3 direction, Vector3 offset)
	{
		ConnectionPoint connectionPoint;
		return cube.FindConnectionPointFacing(rotation, direction, offset, out connectionPoint);
	}

	public static bool FindConnectionPointFacing(this PersistentCubeData cube, Quaternion rotation, Vector3 direction, Vector3 offset, out ConnectionPoint connectionPoint)
	{
		for (int i = 0; i < cube.connectionPoints.Count; i++)
		{
			connectionPoint = cube.connectionPoints[i];
			// Offsets are compared with Unity's Vector3 equality, and only points at the requested
			// offset are checked for direction; 0.99 allows roughly 8 degrees.
			if (connectionPoint.offset == offset)
			{
				float num = Vector3.Dot(rotation * connectionPoint.direction, direction);
				if (num > 0.99f)
				{
					return true;
				}
			}
		}
		connectionPoint = null;
		return false;
	}

	public static bool IsOccludingBoundary(this PersistentCubeData cube, Vector3 normal)
	{
		// Unlike IsOccludingFaceAligned, the normal is used as given with no rotation, and x is
		// tested before y, which is tested before z.
		if (normal.x >= CubeExtensions.faceThreshold)
		{
			return cube.apio.zzn;
		}
		if (normal.x <= -CubeExtensions.faceThreshold)
		{
			return cube.apio.zzm;
		}
		if (normal.y >= CubeExtensions.faceThreshold)
		{
			return cube.apio.zzk;
		}
		if (normal.y <= -CubeExtensions.faceThreshold)
		{
			return cube.apio.zzl;
		}
		if (normal.z >= CubeExtensions.faceThreshold)
		{
			return cube.apio.zzp;
		}
		if (normal.z <= -CubeExtensions.faceThreshold)
		{
			return cube.apio.zzo;
		}
		return false;
	}
}
