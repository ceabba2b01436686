using UnityEngine;
using Svelto.DataStructures;

/// <summary>
/// A class for general utility functionality
/// </summary>
internal static class CubeFaceHelper
{
    public static Int3 GetFaceDirection(CubeFace face)
    {
        switch(face)
        {
            case CubeFace.Up: return Int3.up;
            case CubeFace.Down: return Int3.down;
            case CubeFace.Front: return Int3.forward;
            case CubeFace.Back: return Int3.back;
            case CubeFace.Right: return Int3.right;
            case CubeFace.Left: return Int3.left;
            default: throw new System.Exception(ObfuscatedStrings.GetString(1517029621));
        }
    }

    public static CubeFace GetCubeFace(Vector3 direction)
    {
        Vector3 d = direction.normalized;
        float dot = Vector3.Dot(d, Vector3.up);
        if(dot > 0.95f)
        {
            return CubeFace.Up;
        }
        if(dot < -0.95f)
        {
            return CubeFace.Down;
        }
        dot = Vector3.Dot(d, Vector3.forward);
        if(dot > 0.95f)
        {
            return CubeFace.Front;
        }
        if(dot < -0.95f)
        {
            return CubeFace.Back;
        }
        dot = Vector3.Dot(d, Vector3.right);
        if(dot > 0.95f)
        {
            return CubeFace.Right;
        }
        if(dot < -0.95f)
        {
            return CubeFace.Left;
        }
        throw new System.Exception(ObfuscatedStrings.GetString(1517029586));
    }

    public static CubeFace GetCubeFace(Int3 direction)
    {
        if(direction == Int3.back)
        {
            return CubeFace.Back;
        }
        else if(direction == Int3.forward)
        {
            return CubeFace.Front;
        }
        else if(direction == Int3.left)
        {
            return CubeFace.Left;
        }
        else if(direction == Int3.right)
        {
            return CubeFace.Right;
        }
        else if(direction == Int3.up)
        {
            return CubeFace.Up;
        }
        else if(direction == Int3.down)
        {
            return CubeFace.Down;
        }
        throw new System.Exception(ObfuscatedStrings.GetString(1517029586));
    }

    public static CubeFace GetNearestFace(Vector3 direction)
    {
        Vector3 d = direction.normalized;
        float dot = Vector3.Dot(d, Vector3.up);
        if (dot > 0.95f)
        {
            return CubeFace.Up;
        }
        if (dot < -0.95f)
        {
            return CubeFace.Down;
        }
        dot = Vector3.Dot(d, Vector3.forward);
        if (dot > 0.95f)
        {
            return CubeFace.Front;
        }
        if (dot < -0.95f)
        {
            return CubeFace.Back;
        }
        dot = Vector3.Dot(d, Vector3.right);
        if (dot > 0.95f)
        {
            return CubeFace.Right;
        }
        if (dot < -0.95f)
        {
            return CubeFace.Left;
        }
        return CubeFace.Other;
    }

    public static Vector3 GetBoundsCenter(out Vector3 min, FasterList<Transform> list)
    {
        Vector3[] bounds = GetBounds(list);
        min = bounds[0];
        return (min + bounds[1] + Vector3.one)*0.5f;
    }

    public static Vector3[] GetBounds(Transform[] list)
    {
        int dimension;
        Vector3 min = Vector3.zero;
        Vector3 max = Vector3.zero;
        if (list.Length > 0)
        {
            min = max = list[0].position;
        }
        foreach (Transform b in list)
        {
            for (dimension = 0; dimension < 3; dimension++)
            {
                if (b.position[dimension] < min[dimension])
                {
                    min[dimension] = b.position[dimension];
                }

                if (b.position[dimension] > max[dimension])
                {
                    max[dimension] = b.position[dimension];
                }
            }
        }

        return new[] {min, max};
    }

    public static Vector3[] GetBounds(FasterList<Transform> list)
    {
        int dimension;
        Vector3 min = Vector3.zero;
        Vector3 max = Vector3.zero;
        if (list.Count > 0)
        {
            min = max = list[0].position;
        }
        foreach (Transform b in list)
        {
            for (dimension = 0; dimension < 3; dimension++)
            {
                if (b.position[dimension] < min[dimension])
                {
                    min[dimension] = b.position[dimension];
                }

                if (b.position[dimension] > max[dimension])
                {
                    max[dimension] = b.position[dimension];
                }
            }
        }

        return new[] {min, max};
    }


    /// <summary>
    /// Compares the world positions of two transforms on all three axes in order of x, y, z
    /// </summary>
    /// <param name="firstTransform">the first transform</param>
    /// <param name="secondTransform">the second transform</param>
    /// <returns>returns -1 if first transform world position is less then second, 0 if they are equal, 1 if first is greater then second</returns>
    public static int CompareByPosition(Transform firstTransform, Transform secondTransform)
    {
        Vector3 firstPos = firstTransform.position;
        Vector3 secondPos = secondTransform.position;
        for (int i = 0; i < 3; i++)
        {
            if (firstPos[i] < secondPos[i])
            {
                return -1;
            }

            if (firstPos[i] > secondPos[i])
            {
                return 1;
            }
        }

        return 0;
    }

    /// <summary>
    /// Compares the world positions of two gameobjects on all three axes in order of x, y, z
    /// </summary>
    /// <param name="firstObject">the first gameobject to compare</param>
    /// <param name="secondObject">the second gameobject to compare</param>
    /// <returns>returns -1 if first transform world position is less then second, 0 if they are equal, 1 if first is greater then second</returns>
    public static int CompareComponentsByPosition<T>(T firstObject, T secondObject) where T : Component
    {
        Vector3 firstPos = firstObject.transform.position;
        Vector3 secondPos = secondObject.transform.position;
        for (int i = 0; i < 3; i++)
        {
            if (firstPos[i] < secondPos[i])
            {
                return -1;
            }

            if (firstPos[i] > secondPos[i])
            {
                return 1;
            }
        }

        return 0;
    }

    public static int CompareByDistance(RaycastHit first, RaycastHit second)
    {
        if (first.distance < second.distance)
        {
            return -1;
        }

        if (first.distance > second.distance)
        {
            return 1;
        }

        return 0;
    }

    internal static Block GetCubeAtPosition(Byte3 byte3, CubeWorld cubeWorld)
    {
        return cubeWorld.GetCubeEntry(byte3).GetBlock();
    }

    /// <summary>
    /// gives wolrd position of the next  that is on a given face of another, rotating it
    /// world space is meant to mean machine mesh space
    /// </summary>
    /// <param name="faceOnCubeA">the face on cube A</param>
    /// <param name="eurlerRotQuartetrnion">the rotation of cube B</param>
    /// <param name="aPosition">the position of cube A</param>
    /// <returns>the world position of CubeB as a byte 3</returns>
    public static Byte3 GetNeighbourPosition(CubeFace faceOnCubeA, int eurlerRotQuartetrnion, Byte3 aPosition)
    {
        Vector3 direction = CubeFaceHelper.GetFaceDirection(faceOnCubeA).ToVector3();
        Vector3 rotatedDirection = CubeCellState.GetOrientation(eurlerRotQuartetrnion)*direction;
        Byte3 worldSpaceCubeNeighbour = aPosition + new Byte3(rotatedDirection);
        return worldSpaceCubeNeighbour;
    }
}
