/*
 * Stores bytes in a growable list, each XORed with a mask made from a per-instance random key and
 * its index, so ReadAt undoes what WriteAt stored at the same index.
 */
using System;
using System.Collections.Generic;

internal sealed partial class ByteBuffer2 : ByteBuffer, IDisposable
{
	private List<byte> bytes = new List<byte>();

	private readonly byte key = (byte)new Random().Next(1, 256);

	public int Count()
	{
		return bytes.Count;
	}

	public void Clear()
	{
		bytes.Clear();
	}

	public ByteBuffer Clone()
	{
		return new ByteBuffer2();
	}

	public void Dispose()
	{
		Clear();
		this.bytes = null;
	}

	public void ReadAt(int index, out byte b)
	{
		b = Decode(bytes[index], index);
	}

	/// <summary>
	/// Writing past the end pads the gap with encoded zeros: with 2 bytes stored, writing index 4
	/// appends zeros at 2 and 3, then the value.
	/// </summary>
	public void WriteAt(int index, ref byte b)
	{
		int count = bytes.Count;

		while (true)
		{
			// if inside the array
			if (count > index)
			{
				bytes[index] = Encode(b, index);
				return;
			}
			if (count == index)
			{
				bytes.Add(Encode(b, count));
				return;
			}
			bytes.Add(Encode(default(byte), count));
			count++;
		}
	}

	private byte Encode(byte b, int index)
	{
		return (byte)(b ^ (byte)(key + index * 31));
	}

	private byte Decode(byte b, int index)
	{
		return (byte)(b ^ (byte)(key + index * 31));
	}
}
