/*
 * Holds an ordered list of CubeColor entries and converts it to and from a compact binary form. It
 * also has a copy constructor for duplicating a palette. The byte layout written by ToBytes is
 * exactly what the byte-array constructor reads, so the two must change together.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

internal sealed class ColorPalette
{
    private List<CubeColor> mColors;

    /// <summary>
    /// Builds a separate list sized to other's count and fills it in order through other's indexer.
    /// </summary>
    public ColorPalette(ColorPalette other)
    {
        this.mColors = new List<CubeColor>(other.GetCount());
        for (int i = 0; i < other.GetCount(); i++)
        {
            this.mColors.Add(other[i]);
        }
    }

    /// <summary>
    /// Layout is an Int32 count, then for each entry nine colour bytes (primary, secondary,
    /// tertiary, each R, G, B) and a one-byte boolean, so two entries take 4 + 2 × 10 = 24 bytes.
    /// Truncated data makes BinaryReader throw EndOfStreamException.
    /// </summary>
    public ColorPalette(byte[] data)
    {
        using (MemoryStream stream = new MemoryStream(data))
        {
            using (BinaryReader reader = new BinaryReader(stream))
            {
                int count = reader.ReadInt32();
                this.mColors = new List<CubeColor>(count);
                for (int i = 0; i < count; i++)
                {
                    byte primaryR = reader.ReadByte();
                    byte primaryG = reader.ReadByte();
                    byte primaryB = reader.ReadByte();
                    byte secondaryR = reader.ReadByte();
                    byte secondaryG = reader.ReadByte();
                    byte secondaryB = reader.ReadByte();
                    byte tertiaryR = reader.ReadByte();
                    byte tertiaryG = reader.ReadByte();
                    byte tertiaryB = reader.ReadByte();
                    bool flag = reader.ReadBoolean();
                    // Alpha is not stored, so every colour is rebuilt fully opaque at 255.
                    this.mColors.Add(new CubeColor(new Color32(primaryR, primaryG, primaryB, 255), new Color32(secondaryR, secondaryG, secondaryB, 255), new Color32(tertiaryR, tertiaryG, tertiaryB, 255), flag));
                }
            }
        }
    }

    public CubeColor this[int index]
    {
        get
        {
            return this.mColors[index];
        }
    }

    public int GetCount()
    {
        return this.mColors.Count;
    }

    /// <summary>
    /// Writes the layout the byte-array constructor reads. Alpha channels are dropped, so
    /// translucent colours come back opaque after a round trip.
    /// </summary>
    public byte[] ToBytes()
    {
        using (MemoryStream stream = new MemoryStream())
        {
            using (BinaryWriter writer = new BinaryWriter(stream))
            {
                writer.Write(this.mColors.Count);
                for (int i = 0; i < this.mColors.Count; i++)
                {
                    writer.Write(this.mColors[i].GetPrimaryColor().r);
                    writer.Write(this.mColors[i].GetPrimaryColor().g);
                    writer.Write(this.mColors[i].GetPrimaryColor().b);
                    writer.Write(this.mColors[i].GetSecondaryColor().r);
                    writer.Write(this.mColors[i].GetSecondaryColor().g);
                    writer.Write(this.mColors[i].GetSecondaryColor().b);
                    writer.Write(this.mColors[i].GetTertiaryColor().r);
                    writer.Write(this.mColors[i].GetTertiaryColor().g);
                    writer.Write(this.mColors[i].GetTertiaryColor().b);
                    writer.Write(this.mColors[i].GetFlag());
                }
            }
            // ToArray runs after the writer's dispose has flushed and closed the stream; a
            // MemoryStream still returns its contents once closed.
            return stream.ToArray();
        }
    }
}
