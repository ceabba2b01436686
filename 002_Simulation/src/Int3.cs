using System;
using UnityEngine;

public struct Int3 : IEquatable<Int3>
{
    public static readonly Int3 zero = new Int3(0, 0, 0);
    public static readonly Int3 one = new Int3(1, 1, 1);
    public static readonly Int3 up = new Int3(0, 1, 0);
    public static readonly Int3 down = new Int3(0, -1, 0);
    public static readonly Int3 forward = new Int3(0, 0, 1);
    public static readonly Int3 back = new Int3(0, 0, -1);
    public static readonly Int3 left = new Int3(-1, 0, 0);
    public static readonly Int3 right = new Int3(1, 0, 0);

    public int x;
    public int y;
    public int z;

    public Int3(int x, int y, int z)
    {
        this.x = x;
        this.y = y;
        this.z = z;
    }

    public Int3(Vector3 v)
    {
        x = Mathf.RoundToInt(v.x);
        y = Mathf.RoundToInt(v.y);
        z = Mathf.RoundToInt(v.z);
    }

    public Int3(Byte3 b)
    {
        x = b.x;
        y = b.y;
        z = b.z;
    }

    public Vector3 ToVector3()
    {
        return new Vector3(x, y, z);
    }

    public static Int3 operator +(Int3 a, Int3 b)
    {
        return new Int3(a.x + b.x, a.y + b.y, a.z + b.z);
    }

    public static Int3 operator -(Int3 a, Int3 b)
    {
        return new Int3(a.x - b.x, a.y - b.y, a.z - b.z);
    }

    public static Int3 operator -(Int3 a)
    {
        return new Int3(-a.x, -a.y, -a.z);
    }

    public static Int3 operator *(Int3 a, int s)
    {
        return new Int3(a.x * s, a.y * s, a.z * s);
    }

    public static bool operator ==(Int3 a, Int3 b)
    {
        return a.x == b.x && a.y == b.y && a.z == b.z;
    }

    public static bool operator !=(Int3 a, Int3 b)
    {
        return !(a == b);
    }

    public bool Equals(Int3 other)
    {
        return this == other;
    }

    public override bool Equals(object obj)
    {
        return obj is Int3 && this == (Int3)obj;
    }

    public override int GetHashCode()
    {
        return x ^ (y << 10) ^ (z << 20);
    }

    public override string ToString()
    {
        return "(" + x + ", " + y + ", " + z + ")";
    }
}
