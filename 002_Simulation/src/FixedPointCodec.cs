using UnityEngine;

public static class FixedPointCodec
{
    public enum CompressionPrecision
    {
        Byte = 127,
        Low = 100,
        Standard = 50,
        Position = 50,
        High = 200,
        Fine = 1000,
        Medium = 10000,
        Direction = 32767,
        Rotation = 32767,
        Quaternion = 32767
    }

    public struct CompressedVector3
    {
        public short x;
        public short y;
        public short z;

    }

    public struct CompressedQuaternion
    {
        public short x;
        public short y;
        public short z;

    }

    static short Pack(float value, int scale)
    {
        return (short)Mathf.Clamp(Mathf.RoundToInt(value * scale), short.MinValue, short.MaxValue);
    }

    static float Unpack(short value, int scale)
    {
        return value / (float)scale;
    }

    public static short Compress(float value, CompressionPrecision precision)
    {
        return Pack(value, (int)precision);
    }

    public static float Decompress(short value, CompressionPrecision precision)
    {
        return Unpack(value, (int)precision);
    }

    public static short Compress(float value, global::CompressionPrecision precision)
    {
        return Pack(value, (int)precision);
    }

    public static float Decompress(short value, global::CompressionPrecision precision)
    {
        return Unpack(value, (int)precision);
    }

    public static CompressedVector3 Compress(Vector3 value, CompressionPrecision precision)
    {
        CompressedVector3 compressed = new CompressedVector3();
        compressed.x = Compress(value.x, precision);
        compressed.y = Compress(value.y, precision);
        compressed.z = Compress(value.z, precision);
        return compressed;
    }

    public static Vector3 Decompress(CompressedVector3 compressed, CompressionPrecision precision)
    {
        return new Vector3(Decompress(compressed.x, precision), Decompress(compressed.y, precision), Decompress(compressed.z, precision));
    }

    public static CompressedQuaternion CompressQuaternion(Quaternion rotation, CompressionPrecision precision)
    {
        float sign = rotation.w < 0f ? -1f : 1f;
        CompressedQuaternion compressed = new CompressedQuaternion();
        compressed.x = Compress(rotation.x * sign, precision);
        compressed.y = Compress(rotation.y * sign, precision);
        compressed.z = Compress(rotation.z * sign, precision);
        return compressed;
    }

    public static Quaternion DecompressQuaternion(CompressedQuaternion compressed, CompressionPrecision precision)
    {
        float x = Decompress(compressed.x, precision);
        float y = Decompress(compressed.y, precision);
        float z = Decompress(compressed.z, precision);
        float w = Mathf.Sqrt(Mathf.Max(0f, 1f - x * x - y * y - z * z));
        return new Quaternion(x, y, z, w);
    }
}
