/*
 * Network message carrying a two-level map from int keys to uint-to-uint dictionaries. Serialize
 * writes a one-byte outer count, then for each outer entry a one-byte key, a four-byte inner
 * count, and each inner pair as two four-byte uints. Deserialize reads that layout back into new
 * dictionaries. SetMapData stores the caller's dictionary reference, so later changes to it affect
 * what is serialized and what GetMapData returns.
 */
using System;
using System.Collections.Generic;
using System.IO;

internal sealed class TargetMapMessage : SerializableBase {
    private Dictionary<int, Dictionary<uint, uint>> _mapData;

    // Initializes a new instance of the TargetMapMessage class.
    public TargetMapMessage(Dictionary<int, Dictionary<uint, uint>> mapData) {
        SetMapData(mapData);
    }

    public TargetMapMessage(byte[] data) : base(data) {
    }

    // Gets the map data.
    public Dictionary<int, Dictionary<uint, uint>> GetMapData() {
        return _mapData;
    }

    // Sets the map data.
    private void SetMapData(Dictionary<int, Dictionary<uint, uint>> mapData) {
        _mapData = mapData;
    }

    // Serializes the object into a byte array.
    public override byte[] Serialize() {
        using (MemoryStream stream = new MemoryStream()) {
            using (BinaryWriter writer = new BinaryWriter(stream)) {
                // Convert.ToByte throws OverflowException outside 0 to 255. That limits the map to
                // 255 outer entries whose keys are all in that range; a key of 300 fails instead
                // of wrapping.
                writer.Write(Convert.ToByte(GetMapData().Count));
                foreach (KeyValuePair<int, Dictionary<uint, uint>> entry in GetMapData()) {
                    writer.Write(Convert.ToByte(entry.Key));
                    // The inner count is a full Int32, unlike the outer count and key.
                    writer.Write(entry.Value.Keys.Count);
                    foreach (KeyValuePair<uint, uint> pair in entry.Value) {
                        writer.Write(pair.Key);
                        writer.Write(pair.Value);
                    }
                }
                return stream.ToArray();
            }
        }
    }

    // Deserializes the object from a byte array.
    public override void Deserialize(byte[] data) {
        // Starting from a new outer map drops any earlier contents. A repeated outer or inner key
        // in the data makes Add throw.
        SetMapData(new Dictionary<int, Dictionary<uint, uint>>());
        using (MemoryStream stream = new MemoryStream(data)) {
            using (BinaryReader reader = new BinaryReader(stream)) {
                int entryCount = Convert.ToInt32(reader.ReadByte());
                for (int i = 0; i < entryCount; i++) {
                    int key = Convert.ToInt32(reader.ReadByte());
                    Dictionary<uint, uint> values = new Dictionary<uint, uint>();
                    GetMapData().Add(key, values);
                    int valueCount = reader.ReadInt32();
                    for (int j = 0; j < valueCount; j++) {
                        uint valueKey = reader.ReadUInt32();
                        uint value = reader.ReadUInt32();
                        values.Add(valueKey, value);
                    }
                }
            }
        }
    }
}
