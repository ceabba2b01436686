/*
 * Network message carrying a player's spawn data: index, team, name, owner id, position and
 * rotation. Serialize writes a fixed binary layout and Deserialize reads it back in the same
 * order, so any change to a field must be made on both sides. playerScores is not part of the
 * layout, and Deserialize leaves it as it was.
 */
using System.Collections.Generic;
using UnityEngine;

internal sealed class PlayerSpawnMessage : SerializableBase {
 public Dictionary<uint, int> playerScores = new Dictionary<uint, int>();
 public int playerIndex;
 public int teamId;
 public Vector3 position;
 public Quaternion rotation;
 public string playerName;
 public int ownerId;

 public PlayerSpawnMessage(byte[] data) : base(data)
 {
 }

 public PlayerSpawnMessage(Dictionary<uint, int> scores, int index, int team, Vector3 spawnPosition, Quaternion spawnRotation, string name, int owner)
 {
  this.playerScores = scores;
  this.playerIndex = index;
  this.teamId = team;
  this.playerName = name;
  this.ownerId = owner;
  this.position = spawnPosition;
  this.rotation = spawnRotation;
 }

 public override byte[] Serialize()
 {
  using (System.IO.MemoryStream memoryStream = new System.IO.MemoryStream()) {
   using (System.IO.BinaryWriter binaryWriter = new System.IO.BinaryWriter(memoryStream)) {
    // Index and team are cut to one byte each, so only values 0 to 255 survive; 300 would be read
    // back as 44.
    binaryWriter.Write((byte) playerIndex);
    binaryWriter.Write((byte) teamId);
    // Write(string) puts a length prefix before the UTF-8 bytes, which is the form ReadString
    // expects.
    binaryWriter.Write(playerName);
    binaryWriter.Write(ownerId);
    // Position is compressed with High precision and rotation with Low. Each must be decompressed
    // with the same precision it was compressed with.
    FixedPointCodec.CompressedVector3 compressedPosition = FixedPointCodec.Compress(position, FixedPointCodec.CompressionPrecision.High);
    binaryWriter.Write(compressedPosition.x);
    binaryWriter.Write(compressedPosition.y);
    binaryWriter.Write(compressedPosition.z);
    // Only the x, y and z of the compressed quaternion are written, and DecompressQuaternion
    // rebuilds the rotation from those three.
    FixedPointCodec.CompressedQuaternion compressedRotation = FixedPointCodec.CompressQuaternion(rotation, FixedPointCodec.CompressionPrecision.Low);
    binaryWriter.Write(compressedRotation.x);
    binaryWriter.Write(compressedRotation.y);
    binaryWriter.Write(compressedRotation.z);
    return memoryStream.ToArray();
   }
  }
 }

 public override void Deserialize(byte[] data)
 {
  using (System.IO.MemoryStream memoryStream = new System.IO.MemoryStream(data)) {
   using (System.IO.BinaryReader binaryReader = new System.IO.BinaryReader(memoryStream)) {
    playerIndex = binaryReader.ReadByte();
    teamId = binaryReader.ReadByte();
    playerName = binaryReader.ReadString();
    ownerId = binaryReader.ReadInt32();
    FixedPointCodec.CompressedVector3 compressedPosition = new FixedPointCodec.CompressedVector3();
    // Each compressed component is read as an Int16, so the layout after ownerId is six 16-bit
    // values.
    compressedPosition.x = binaryReader.ReadInt16();
    compressedPosition.y = binaryReader.ReadInt16();
    compressedPosition.z = binaryReader.ReadInt16();
    position = FixedPointCodec.Decompress(compressedPosition, FixedPointCodec.CompressionPrecision.High);
    FixedPointCodec.CompressedQuaternion compressedRotation = new FixedPointCodec.CompressedQuaternion();
    compressedRotation.x = binaryReader.ReadInt16();
    compressedRotation.y = binaryReader.ReadInt16();
    compressedRotation.z = binaryReader.ReadInt16();
    rotation = FixedPointCodec.DecompressQuaternion(compressedRotation, FixedPointCodec.CompressionPrecision.Low);
   }
  }
 }
}
