/// <summary>
/// Holds a position, three angles and two small integers, and packs them into bytes. The position
/// is compressed by FixedPointCodec at standard precision and read back as three 16-bit integers.
/// The angles are written as 32-bit floats, and the last two fields as single bytes. Deserialize
/// reads the fields in the same order Serialize writes them.
/// </summary>
internal sealed class TransformSyncData : SerializableBase {
    public UnityEngine.Vector3 position;

    public float heading;

    public float pitch;

    public float roll;

    public int colorIndex;

    public int flags;
    public TransformSyncData() {
    }
    public TransformSyncData(byte[] data) : base(data) {
    }
    /// <summary>
    /// Returns this so one instance can be refilled and serialised in a single chained expression.
    /// </summary>
    public TransformSyncData Set(UnityEngine.Vector3 newPosition, float newHeading, float newPitch, float newRoll, int newColorIndex, int newFlags) {
        position = newPosition;
        heading = newHeading;
        pitch = newPitch;
        roll = newRoll;
        colorIndex = newColorIndex;
        flags = newFlags;
        return this;
    }
    public override byte[] Serialize() {
        using (System.IO.MemoryStream stream = new System.IO.MemoryStream()) {
            using (System.IO.BinaryWriter writer = new System.IO.BinaryWriter(stream)) {
                FixedPointCodec.CompressedVector3 compressed = FixedPointCodec.Compress(position, FixedPointCodec.CompressionPrecision.Standard);
                writer.Write(compressed.x);
                writer.Write(compressed.y);
                writer.Write(compressed.z);
                writer.Write(heading);
                writer.Write(pitch);
                writer.Write(roll);
                // Casting to byte keeps only the low eight bits, so colorIndex and flags
                // round-trip only for values 0 to 255. For example, 300 comes back as 44.
                writer.Write((byte)colorIndex);
                writer.Write((byte)flags);
                return stream.ToArray();
            }
        }
    }
    public override void Deserialize(byte[] data) {
        using (System.IO.MemoryStream stream = new System.IO.MemoryStream(data)) {
            using (System.IO.BinaryReader reader = new System.IO.BinaryReader(stream)) {
                FixedPointCodec.CompressedVector3 compressed;
                compressed = new FixedPointCodec.CompressedVector3();
                compressed.x = reader.ReadInt16();
                compressed.y = reader.ReadInt16();
                compressed.z = reader.ReadInt16();
                position = FixedPointCodec.Decompress(compressed, FixedPointCodec.CompressionPrecision.Standard);
                heading = reader.ReadSingle();
                pitch = reader.ReadSingle();
                roll = reader.ReadSingle();
                colorIndex = reader.ReadByte();
                flags = reader.ReadByte();
            }
        }
    }
}
