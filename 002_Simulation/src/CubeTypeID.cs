using System;

public struct CubeTypeID : IEquatable<CubeTypeID>
{
    public static readonly CubeTypeID None = new CubeTypeID(0);
    public static readonly CubeTypeID Undefined = new CubeTypeID(uint.MaxValue);

    public uint ID;

    public CubeTypeID(uint id)
    {
        ID = id;
    }

    public static explicit operator CubeTypeID(uint id)
    {
        return new CubeTypeID(id);
    }

    public static explicit operator uint(CubeTypeID cubeType)
    {
        return cubeType.ID;
    }

    public static bool operator ==(CubeTypeID a, CubeTypeID b)
    {
        return a.ID == b.ID;
    }

    public static bool operator !=(CubeTypeID a, CubeTypeID b)
    {
        return a.ID != b.ID;
    }

    public bool Equals(CubeTypeID other)
    {
        return ID == other.ID;
    }

    public override bool Equals(object obj)
    {
        return obj is CubeTypeID && ((CubeTypeID)obj).ID == ID;
    }

    public override int GetHashCode()
    {
        return (int)ID;
    }

    public override string ToString()
    {
        return ID.ToString("X8");
    }
}
