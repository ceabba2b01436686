/*
 * Stores one cube cell's placement and state, and maps rotations to and from a fixed table of 24
 * quaternions so a rotation can be kept as a small index. FindOrientationIndex and
 * GetNearestOrientation compare rotations with Quaternion.Angle, and GetOrientation turns an index
 * back into a rotation.
 */
using System;
using UnityEngine;

/// <summary>
/// Plain field holder. The copy constructor copies all six fields by hand, so any new field must be
/// added there too.
/// </summary>
internal sealed class CubeCellState
{
    public uint Sequence;

    public Byte3 Offset;

    public byte Face;

    public byte RotationIndex;

    public bool IsActive;

    public uint Stamp;

    public CubeCellState()
    {
    }

    public CubeCellState(CubeCellState other)
    {
        Sequence = other.Sequence;
        Offset = other.Offset;
        Face = other.Face;
        RotationIndex = other.RotationIndex;
        IsActive = other.IsActive;
        Stamp = other.Stamp;
    }

    /// <summary>
    /// Searched in order by the lookups below. Index 0 is the identity rotation.
    /// </summary>
    public static Quaternion[] Orientations = new Quaternion[24]
    {
        new Quaternion(0f, 0f, 0f, 1f),
        new Quaternion(0f, 0f, 0.7071068f, 0.7071068f),
        new Quaternion(0f, 0f, 1f, 0f),
        new Quaternion(0f, 0f, 0.7071068f, -0.7071068f),
        new Quaternion(0f, 0.7071068f, 0f, 0.7071068f),
        new Quaternion(0.5f, 0.5f, 0.5f, 0.5f),
        new Quaternion(-0.5f, -0.5f, -0.5f, 0.5f),
        new Quaternion(0.5f, -0.5f, 0.5f, -0.5f),
        new Quaternion(0.5f, 0.5f, -0.5f, -0.5f),
        new Quaternion(0.5f, -0.5f, -0.5f, 0.5f),
        new Quaternion(0.5f, -0.5f, 0.5f, 0.5f),
        new Quaternion(-0.5f, -0.5f, 0.5f, -0.5f),
        new Quaternion(0.5f, -0.5f, -0.5f, -0.5f),
        new Quaternion(0.7071068f, 0f, 0.7071068f, 0f),
        new Quaternion(0f, 1f, 0f, 0f),
        new Quaternion(0.7071068f, 0.7071068f, 0f, 0f),
        new Quaternion(1f, 0f, 0f, 0f),
        new Quaternion(0.7071068f, -0.7071068f, 0f, 0f),
        new Quaternion(0f, 0.7071068f, 0f, -0.7071068f),
        new Quaternion(0.7071068f, 0f, -0.7071068f, 0f),
        new Quaternion(0.7071068f, 0f, 0f, 0.7071068f),
        new Quaternion(0f, -0.7071068f, 0.7071068f, 0f),
        new Quaternion(0.7071068f, 0f, 0f, -0.7071068f),
        new Quaternion(0f, -0.7071068f, -0.7071068f, 0f)
    };

    /// <summary>
    /// Returns the first table index within 0.1 degrees of rotation, or -1 if none is that close.
    /// Unity's Quaternion.Angle treats q and -q as the same rotation, so a sign-flipped input still
    /// matches.
    /// </summary>
    public static int FindOrientationIndex(Quaternion rotation)
    {
        int num = 0;
        Quaternion[] array = Orientations;
        foreach (Quaternion quaternion in array)
        {
            float angle = Quaternion.Angle(quaternion, rotation);
            if ((double)angle < 0.1)
            {
                return num;
            }
            num++;
        }
        return -1;
    }

    /// <summary>
    /// An index outside 0–23 logs an exception and returns identity instead of throwing.
    /// </summary>
    public static Quaternion GetOrientation(int index)
    {
        if (index < 0 || index >= 24)
        {
            Utility.Console.LogException(new Exception(ObfuscatedStrings.GetString(1517078464)));
            return Quaternion.identity;
        }
        Quaternion result = default(Quaternion);
        result = Orientations[index];
        return result;
    }

    /// <summary>
    /// Returns the table entry with the smallest angle to rotation. The 50000 starting value is
    /// larger than any angle, which is at most 180, so the first entry always becomes a candidate.
    /// On a tie the earlier entry is kept.
    /// </summary>
    public static Quaternion GetNearestOrientation(Quaternion rotation)
    {
        Quaternion result = rotation;
        float num = 50000f;
        Quaternion[] array = Orientations;
        foreach (Quaternion quaternion in array)
        {
            float num2 = Quaternion.Angle(quaternion, rotation);
            if (num2 < num)
            {
                num = num2;
                result = quaternion;
            }
        }
        return result;
    }
}
