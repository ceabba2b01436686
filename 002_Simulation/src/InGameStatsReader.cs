/*
 * Parses a binary stats blob in one pass at construction and keeps the resulting dmp for GetStats.
 * Fields are read in this order: a float, an int count, that many records of a uint id followed by
 * two floats, then three floats, two uints and a final float.
 */
using System.Collections.Generic;
using System.IO;

internal sealed class InGameStatsReader
{
	public InGameStatsReader(byte[] data)
	{
		using (MemoryStream memoryStream = new MemoryStream(data))
		{
            using (BinaryReader binaryReader = new BinaryReader(memoryStream))
            {
                float num = binaryReader.ReadSingle();
                Dictionary<InGameStatId, float> dictionary = new Dictionary<InGameStatId, float>();
                Dictionary<InGameStatId, float> dictionary2 = new Dictionary<InGameStatId, float>();
                int num2 = binaryReader.ReadInt32();
                for (int i = 0; i < num2; i++)
                {
                    // A repeated id overwrites its earlier values in both dictionaries.
                    InGameStatId key = (InGameStatId)binaryReader.ReadUInt32();
                    float value = binaryReader.ReadSingle();
                    float value2 = binaryReader.ReadSingle();
                    dictionary[key] = value;
                    dictionary2[key] = value2;
                }

                float num3 = binaryReader.ReadSingle();
                float num4 = binaryReader.ReadSingle();
                float num5 = binaryReader.ReadSingle();
                uint num6 = binaryReader.ReadUInt32();
                uint num6b = binaryReader.ReadUInt32();
                float num7 = binaryReader.ReadSingle();
                // The argument order differs from the read order: the second uint comes before the
                // first, and the third float comes before the first two.
                this.SetStats(new dmp(num, dictionary, dictionary2, num6b, num6, num5, num3, num4, num7));
            }
        }
	}

	public dmp GetStats()
	{
		return this.stats;
	}

	private void SetStats(dmp value)
	{
		this.stats = value;
	}

	private dmp stats;
}
