/*
 * Holds string-to-int counts. It serializes them as a leading count byte followed by each pair,
 * written as strings with BinaryFormatter.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

internal sealed class SerializedCounts
{
	public SerializedCounts()
	{
		this.counts = new Dictionary<string, int>();
	}
	
	/// <summary>
	/// Copies each entry, so later changes to source do not reach counts.
	/// </summary>
	public SerializedCounts(Dictionary<string, int> source)
	{
		this.counts = new Dictionary<string, int>();
		using (Dictionary<string, int>.Enumerator enumerator = source.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				KeyValuePair<string, int> item = enumerator.Current;
				this.counts.Add(item.Key, item.Value);
			}
		}
	}
	
	public byte[] Serialize()
	{
		BinaryFormatter binaryFormatter = new BinaryFormatter();
		MemoryStream memoryStream = new MemoryStream();
		// Up to 255 entries fit in the leading byte. With 256 or more it throws before anything is
		// written.
		if (this.counts.Count > byte.MaxValue)
		{
			throw new InvalidOperationException("Too many entries to serialize.");
		}
		memoryStream.WriteByte((byte)this.counts.Count);
		foreach (KeyValuePair<string, int> value in this.counts)
		{
			// Each pair is written value first, then key, both as strings, in dictionary
			// enumeration order.
			binaryFormatter.Serialize(memoryStream, value.Value.ToString());
			binaryFormatter.Serialize(memoryStream, value.Key.ToString());
		}
		return memoryStream.ToArray();
	}
	
	public readonly Dictionary<string, int> counts;
}
