/*
 * Packs a rigidbody pose, a velocity and a duration into a compact byte array and back. Serialize
 * writes a timestamp pair, the duration and five fixed-point triples. Deserialize reads the same
 * fields in the same order, discards the timestamp and rebuilds the pose. The timestamp measures
 * time since the previous serialization, using two static fields shared by all instances that each
 * write advances and ResetClock restarts.
 */
using System;
using System.IO;
using UnityEngine;

internal sealed class NetworkSnapshot
{
  /// <summary>
  /// Set at type initialization, so the first timestamp counts from first use of the class unless
  /// ResetClock has run.
  /// </summary>
  private static float lastRealtime = Time.realtimeSinceStartup;
  private static DateTime lastUtcTime = DateTime.UtcNow;
  public float Duration;
  public RigidbodySnapshots.RigidbodySnapshot Pose;
  public Vector3 Velocity;

  /// <summary>
  /// Duration takes chargeMod, and the pose is captured from the rigidbody at construction.
  /// </summary>
  public NetworkSnapshot(Rigidbody rigid, Vector3 aimPt, Vector3 forceVec, float chargeMod)
  {
    this.Duration = chargeMod;
    this.Pose = new RigidbodySnapshots.RigidbodySnapshot(rigid);
    this.Velocity = forceVec;
  }

  public NetworkSnapshot(byte[] data)
  {
    this.Deserialize(data);
  }

  public static int Version()
  {
    return 46;
  }

  public byte[] Serialize()
  {
    using (MemoryStream output = new MemoryStream())
    {
      using (BinaryWriter writer = new BinaryWriter((Stream) output))
      {
        NetworkSnapshot.WriteTimestamp(writer);
        writer.Write(this.Duration);
        // Velocity, position and angular velocity use Standard precision, rotation stores only
        // three components, and the center of mass uses Fine precision.
        FixedPointCodec.CompressedVector3 velocity = FixedPointCodec.Compress(this.Velocity, FixedPointCodec.CompressionPrecision.Standard);
        writer.Write(velocity.x);
        writer.Write(velocity.y);
        writer.Write(velocity.z);
        FixedPointCodec.CompressedVector3 position = FixedPointCodec.Compress(this.Pose.Position, FixedPointCodec.CompressionPrecision.Standard);
        writer.Write(position.x);
        writer.Write(position.y);
        writer.Write(position.z);
        FixedPointCodec.CompressedQuaternion rotation = FixedPointCodec.CompressQuaternion(this.Pose.Rotation, FixedPointCodec.CompressionPrecision.Quaternion);
        writer.Write(rotation.x);
        writer.Write(rotation.y);
        writer.Write(rotation.z);
        FixedPointCodec.CompressedVector3 angularVelocity = FixedPointCodec.Compress(this.Pose.AngularVelocity, FixedPointCodec.CompressionPrecision.Standard);
        writer.Write(angularVelocity.x);
        writer.Write(angularVelocity.y);
        writer.Write(angularVelocity.z);
        FixedPointCodec.CompressedVector3 centerOfMass = FixedPointCodec.Compress(this.Pose.CenterOfMass, FixedPointCodec.CompressionPrecision.Fine);
        writer.Write(centerOfMass.x);
        writer.Write(centerOfMass.y);
        writer.Write(centerOfMass.z);
        return output.ToArray();
      }
    }
  }

  public void Deserialize(byte[] data)
  {
    using (MemoryStream input = new MemoryStream(data))
    {
      using (BinaryReader binaryReader = new BinaryReader((Stream) input))
      {
        // The reader consumes 4 plus 8 bytes of timestamp, 4 for the duration and fifteen Int16
        // values, 46 bytes in all; a shorter array makes BinaryReader throw.
        this.SkipTimestamp(binaryReader);
        this.Duration = binaryReader.ReadSingle();
        FixedPointCodec.CompressedVector3 velocity = new FixedPointCodec.CompressedVector3();
        velocity.x = binaryReader.ReadInt16();
        velocity.y = binaryReader.ReadInt16();
        velocity.z = binaryReader.ReadInt16();
        this.Velocity = FixedPointCodec.Decompress(velocity, FixedPointCodec.CompressionPrecision.Standard);
        this.Pose = new RigidbodySnapshots.RigidbodySnapshot();
        FixedPointCodec.CompressedVector3 position = new FixedPointCodec.CompressedVector3();
        position.x = binaryReader.ReadInt16();
        position.y = binaryReader.ReadInt16();
        position.z = binaryReader.ReadInt16();
        this.Pose.Position = FixedPointCodec.Decompress(position, FixedPointCodec.CompressionPrecision.Standard);
        FixedPointCodec.CompressedQuaternion rotation = new FixedPointCodec.CompressedQuaternion();
        rotation.x = binaryReader.ReadInt16();
        rotation.y = binaryReader.ReadInt16();
        rotation.z = binaryReader.ReadInt16();
        this.Pose.Rotation = FixedPointCodec.DecompressQuaternion(rotation, FixedPointCodec.CompressionPrecision.Quaternion);
        FixedPointCodec.CompressedVector3 angularVelocity = new FixedPointCodec.CompressedVector3();
        angularVelocity.x = binaryReader.ReadInt16();
        angularVelocity.y = binaryReader.ReadInt16();
        angularVelocity.z = binaryReader.ReadInt16();
        this.Pose.AngularVelocity = FixedPointCodec.Decompress(angularVelocity, FixedPointCodec.CompressionPrecision.Standard);
        FixedPointCodec.CompressedVector3 centerOfMass = new FixedPointCodec.CompressedVector3();
        centerOfMass.x = binaryReader.ReadInt16();
        centerOfMass.y = binaryReader.ReadInt16();
        centerOfMass.z = binaryReader.ReadInt16();
        this.Pose.CenterOfMass = FixedPointCodec.Decompress(centerOfMass, FixedPointCodec.CompressionPrecision.Fine);
        // World center of mass is not sent, so it is rebuilt as the rotated local center plus the
        // position.
        this.Pose.WorldCenterOfMass = this.Pose.Rotation * this.Pose.CenterOfMass + this.Pose.Position;
      }
    }
  }

  private void SkipTimestamp(BinaryReader reader)
  {
    // Reads and discards the float and double that WriteTimestamp wrote.
    reader.ReadSingle();
    reader.ReadDouble();
  }

  internal static void ResetClock()
  {
    NetworkSnapshot.lastRealtime = Time.realtimeSinceStartup;
    NetworkSnapshot.lastUtcTime = DateTime.UtcNow;
  }

  private static void WriteTimestamp(BinaryWriter writer)
  {
    // Writes two deltas since the previous write: Unity's realtime clock as a float and UTC wall
    // time as double seconds. Writes at realtime 10.0 and 10.5 give 0.5 for the second.
    writer.Write(Time.realtimeSinceStartup - NetworkSnapshot.lastRealtime);
    writer.Write((DateTime.UtcNow - NetworkSnapshot.lastUtcTime).TotalSeconds);
    // Advancing both references after writing makes each snapshot's deltas relative to the
    // previous write from any instance.
    NetworkSnapshot.lastRealtime = Time.realtimeSinceStartup;
    NetworkSnapshot.lastUtcTime = DateTime.UtcNow;
  }
}
