using System;
using UnityEngine;

public struct Byte3 : IEquatable<Byte3>
{
    public static readonly Byte3 zero = new Byte3(0, 0, 0);

    public byte x;
    public byte y;
    public byte z;

    public Byte3(byte x, byte y, byte z)
    {
        this.x = x;
        this.y = y;
        this.z = z;
    }

    public Byte3(int x, int y, int z)
    {
        this.x = (byte)x;
        this.y = (byte)y;
        this.z = (byte)z;
    }

    public Byte3(Vector3 v)
    {
        x = (byte)Mathf.RoundToInt(v.x);
        y = (byte)Mathf.RoundToInt(v.y);
        z = (byte)Mathf.RoundToInt(v.z);
    }

    public static uint GridKey(byte x, byte y, byte z)
    {
        return (uint)(x | (y << 8) | (z << 16));
    }

    public uint GridKey()
    {
        return GridKey(x, y, z);
    }

    public static Byte3 KeyGrid(int key)
    {
        return new Byte3((byte)(key & 0xFF), (byte)((key >> 8) & 0xFF), (byte)((key >> 16) & 0xFF));
    }

    public Vector3 ToVector3()
    {
        return new Vector3(x, y, z);
    }

    public static Byte3 operator +(Byte3 a, Byte3 b)
    {
        return new Byte3(a.x + b.x, a.y + b.y, a.z + b.z);
    }

    public static Byte3 operator -(Byte3 a, Byte3 b)
    {
        return new Byte3(a.x - b.x, a.y - b.y, a.z - b.z);
    }

    public static Byte3 operator +(Byte3 a, Int3 b)
    {
        return new Byte3(a.x + b.x, a.y + b.y, a.z + b.z);
    }

    public static Byte3 operator -(Byte3 a, Int3 b)
    {
        return new Byte3(a.x - b.x, a.y - b.y, a.z - b.z);
    }

    public static bool operator ==(Byte3 a, Byte3 b)
    {
        return a.x == b.x && a.y == b.y && a.z == b.z;
    }

    public static bool operator !=(Byte3 a, Byte3 b)
    {
        return !(a == b);
    }

    public static explicit operator Byte3(Int3 v)
    {
        return new Byte3(v.x, v.y, v.z);
    }

    public static implicit operator Int3(Byte3 v)
    {
        return new Int3(v.x, v.y, v.z);
    }

    public bool Equals(Byte3 other)
    {
        return this == other;
    }

    public override bool Equals(object obj)
    {
        return obj is Byte3 && this == (Byte3)obj;
    }

    public override int GetHashCode()
    {
        return (int)GridKey(x, y, z);
    }

    public override string ToString()
    {
        return "(" + x + ", " + y + ", " + z + ")";
    }
}
