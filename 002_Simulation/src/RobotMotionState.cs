/*
 * A three-byte motion record: the player id as one byte, then the move and turn inputs, each
 * compressed to one byte by FixedPointCodec. Deserialize reads the fields back in the same order,
 * so any change to Serialize has to be mirrored there.
 */
using System.IO;

internal sealed class RobotMotionState : SerializableBase
{
    public RobotMotionState(byte[] data) : base(data)
    {
    }

    public RobotMotionState(int playerId, float moveInput, float turnInput)
    {
        this.playerId = playerId;
        this.moveInput = moveInput;
        this.turnInput = turnInput;
    }

    public override byte[] Serialize()
    {
        using (System.IO.MemoryStream stream = new System.IO.MemoryStream())
        {
            using (System.IO.BinaryWriter writer = new System.IO.BinaryWriter(stream))
            {
                // Only the low 8 bits of the player id survive; for example, 300 is written as 44.
                writer.Write((byte)playerId);
                // Deserialize reads exactly one byte back for each input, so byte precision here
                // has to stay in step with it.
                writer.Write(FixedPointCodec.Compress(moveInput, FixedPointCodec.CompressionPrecision.Byte));
                writer.Write(FixedPointCodec.Compress(turnInput, FixedPointCodec.CompressionPrecision.Byte));
                return stream.ToArray();
            }
        }
    }

    public override void Deserialize(byte[] data)
    {
        using (System.IO.MemoryStream stream = new System.IO.MemoryStream(data))
        {
            using (System.IO.BinaryReader reader = new System.IO.BinaryReader(stream))
            {
                // The data must hold at least three bytes, or the reads throw
                // EndOfStreamException.
                playerId = reader.ReadByte();
                moveInput = FixedPointCodec.Decompress(reader.ReadByte(), FixedPointCodec.CompressionPrecision.Byte);
                turnInput = FixedPointCodec.Decompress(reader.ReadByte(), FixedPointCodec.CompressionPrecision.Byte);
            }
        }
    }

    public int playerId;

    public float moveInput;

    public float turnInput;
}
