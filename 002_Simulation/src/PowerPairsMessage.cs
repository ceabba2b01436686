/*
 * Converts parallel lists of item ids and float values to a compact binary form and back. The
 * layout is one count byte, then for each pair one id byte followed by a four-byte float, so three
 * pairs take 1 + 3 × 5 = 16 bytes.
 */
using System;
using System.Collections.Generic;
using System.IO;

    sealed class PowerPairsMessage : SerializableBase
    {
        public PowerPairsMessage(List<int> itemIds, List<float> values)
        {
            this.itemIds = itemIds;
            this.values = values;
        }

        public PowerPairsMessage(byte[] data) : base(data)
        {
        }

        public override byte[] Serialize()
        {
            using (MemoryStream stream = new MemoryStream())
            {
                using (BinaryWriter writer = new BinaryWriter(stream))
                {
                    // Convert.ToByte throws OverflowException outside 0–255, which limits a
                    // message to 255 pairs with ids in that range; values needs at least as many
                    // entries as itemIds.
                    writer.Write(Convert.ToByte(itemIds.Count));
                    if (itemIds.Count > 0)
                    {
                        for (int i = 0; i < itemIds.Count; i++)
                        {
                            writer.Write(Convert.ToByte(itemIds[i]));
                            writer.Write(values[i]);
                        }
                    }

                    return stream.ToArray();
                }
            }
        }

        public override void Deserialize(byte[] data)
        {
            using (MemoryStream stream = new MemoryStream(data))
            {
                using (BinaryReader reader = new BinaryReader(stream))
                {
                    int count = Convert.ToInt32(reader.ReadByte());
                    itemIds = new List<int>(count);
                    values = new List<float>(count);
                    if (count > 0)
                    {
                        for (int i = 0; i < count; i++)
                        {
                            // Data shorter than the count implies throws EndOfStreamException from
                            // the reader.
                            itemIds.Add(Convert.ToInt32(reader.ReadByte()));
                            values.Add(reader.ReadSingle());
                        }
                    }
                }
            }
        }

        public List<int> itemIds;
        public List<float> values;
    }
