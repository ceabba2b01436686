/*
 * Reads primitive values, length-prefixed strings and characters from a ByteBufferStream, decoding
 * text with a UTF-8 decoder by default. Fixed-size reads go through FillBuffer, which loads
 * exactly the needed bytes into a shared scratch buffer; the Read methods then assemble those
 * bytes little-endian, except ReadInt32, which defers to the stream's big-endian reader. Character
 * reads share the charBytes scratch array and the stateful decoder, so a multi-byte sequence split
 * across calls still decodes. After Close or Dispose every field is cleared, and any later read
 * fails in EnsureOpen.
 */
using System;
using System.IO;
using System.Text;

internal sealed class ConstantSource : IDisposable
{
	/// <summary>
	/// Cleared on dispose; EnsureOpen treats null here as closed.
	/// </summary>
	private ByteBufferStream baseStream;

	/// <summary>
	/// Scratch space for fixed-size reads. Every numeric read overwrites it, so a value must be
	/// assembled before the next read.
	/// </summary>
	private byte[] buffer;

	private Decoder decoder;

	private byte[] charBytes;

	private char[] singleChar;

	private char[] charBuffer;

	private int maxCharsSize;

	private bool is2BytesPerChar;

	private bool isMemoryStream;

	public ConstantSource(ByteBufferStream stream) : this(stream, (Encoding) new UTF8Encoding())
	{
	}

	private ConstantSource(ByteBufferStream stream, Encoding encoding)
	{
		if (stream == null)
		{
			throw new ArgumentNullException();
		}
		if (encoding == null)
		{
			throw new ArgumentNullException();
		}
		if (!stream.CanRead())
		{
			throw new ArgumentException();
		}
		baseStream = stream;
		decoder = encoding.GetDecoder();
		// Upper bound on the characters one 128-byte chunk can decode to. It sizes charBuffer so
		// ReadString never overflows it.
		maxCharsSize = encoding.GetMaxCharCount(128);
		int maxByteCount = encoding.GetMaxByteCount(1);
		// The floor of 16 bytes lets ReadDecimal fill the buffer with all four 32-bit parts at
		// once.
		if (maxByteCount < 16)
		{
			maxByteCount = 16;
		}
		buffer = new byte[maxByteCount];
		charBuffer = null;
		charBytes = null;
		is2BytesPerChar = encoding is UnicodeEncoding;
		// The constructor has already rejected a null stream, so this is always true, and
		// ReadInt32 and InternalReadChars always take their ByteBufferStream paths.
		isMemoryStream = baseStream != null;
	}

	public ByteBufferStream GetSource()
	{
		return baseStream;
	}

	public void Close()
	{
		Dispose(true);
	}

	/// <summary>
	/// The stream is checked for null before closing, so a second Close or Dispose only clears the
	/// fields again.
	/// </summary>
	private void Dispose(bool disposing)
	{
		if (disposing)
		{
			ByteBufferStream stream = baseStream;
			baseStream = null;
			if (stream != null)
			{
				stream.Close();
			}
		}
		baseStream = null;
		buffer = null;
		decoder = null;
		charBytes = null;
		singleChar = null;
		charBuffer = null;
	}

	void IDisposable.Dispose()
	{
		this.Dispose(true);
	}

	/// <summary>
	/// Returns the next character code without consuming it, by saving and restoring the position.
	/// A non-seekable stream gives -1 and nothing is read.
	/// </summary>
	public int PeekInt32()
	{
		EnsureOpen();
		if (!baseStream.CanSeek())
		{
			return -1;
		}
		long stream = baseStream.GetRelativePosition();
		int result = ReadCharCode();
		baseStream.SetRelativePosition(stream);
		return result;
	}

	public int ReadCharCode()
	{
		EnsureOpen();
		return InternalReadOneChar();
	}

	/// <summary>
	/// Any non-zero byte counts as true.
	/// </summary>
	public bool ReadBoolean()
	{
		FillBuffer(1);
		return buffer[0] != 0;
	}

	/// <summary>
	/// End of stream throws here instead of returning -1.
	/// </summary>
	public byte ReadByte()
	{
		EnsureOpen();
		int num = baseStream.ReadByte();
		if (num == -1)
		{
			throw new Exception();
		}
		return (byte)num;
	}

	public sbyte ReadSByte()
	{
		FillBuffer(1);
		return (sbyte)buffer[0];
	}

	/// <summary>
	/// Unlike ReadCharCode, end of stream throws instead of returning -1.
	/// </summary>
	public char ReadChar()
	{
		int num = ReadCharCode();
		if (num == -1)
		{
			throw new Exception();
		}
		return (char)num;
	}

	/// <summary>
	/// Little-endian: bytes 0x34 0x12 give 0x1234.
	/// </summary>
	public short ReadInt16()
	{
		FillBuffer(2);
		return (short)(buffer[0] | (buffer[1] << 8));
	}

	public ushort ReadUInt16()
	{
		FillBuffer(2);
		return (ushort)(buffer[0] | (buffer[1] << 8));
	}

	public uint ReadUInt32()
	{
		FillBuffer(4);
		return buffer[0] | ((uint)buffer[1] << 8) | ((uint)buffer[2] << 16) | ((uint)buffer[3] << 24);
	}

	/// <summary>
	/// Builds the low and high 32-bit halves separately; bytes 01 00 00 00 02 00 00 00 give
	/// 0x0000000200000001.
	/// </summary>
	public long ReadInt64()
	{
		FillBuffer(8);
		uint num = buffer[0] | ((uint)buffer[1] << 8) | ((uint)buffer[2] << 16) | ((uint)buffer[3] << 24);
		uint num2 = (uint)(buffer[4] | (buffer[5] << 8) | (buffer[6] << 16) | (buffer[7] << 24));
		return ((long)num2 << 32) | num;
	}

	public ulong ReadUInt64()
	{
		FillBuffer(8);
		uint num = buffer[0] | ((uint)buffer[1] << 8) | ((uint)buffer[2] << 16) | ((uint)buffer[3] << 24);
		uint num2 = (uint)(buffer[4] | (buffer[5] << 8) | (buffer[6] << 16) | (buffer[7] << 24));
		return ((ulong)num2 << 32) | num;
	}

	/// <summary>
	/// Wraps only the filled bytes in a read-only MemoryStream so the framework BinaryReader
	/// decodes the IEEE layout. The wrapper is closed after each read.
	/// </summary>
	private BinaryReader CreateBufferReader(int count)
	{
		FillBuffer(count);
		return new BinaryReader(new MemoryStream(buffer, 0, count, false));
	}

	public float ReadSingle()
	{
		BinaryReader binaryReader = CreateBufferReader(4);
		float result = binaryReader.ReadSingle();
		binaryReader.Close();
		return result;
	}

	public double ReadDouble()
	{
		BinaryReader binaryReader = CreateBufferReader(8);
		double result = binaryReader.ReadDouble();
		binaryReader.Close();
		return result;
	}

	/// <summary>
	/// Bit 31 of flags is the sign and bits 16 to 23 are the scale; flags 0x80020000 with lo 12345
	/// give -123.45.
	/// </summary>
	private static decimal MakeDecimal(int lo, int mid, int hi, int flags)
	{
		bool negative = (flags & int.MinValue) != 0;
		byte scale = (byte)(flags >> 16);
		return new decimal(lo, mid, hi, negative, scale);
	}

	internal static decimal DecimalFromBytes(byte[] bytes)
	{
		int lo = bytes[0] | (bytes[1] << 8) | (bytes[2] << 16) | (bytes[3] << 24);
		int mid = bytes[4] | (bytes[5] << 8) | (bytes[6] << 16) | (bytes[7] << 24);
		int hi = bytes[8] | (bytes[9] << 8) | (bytes[10] << 16) | (bytes[11] << 24);
		int num = bytes[12] | (bytes[13] << 8) | (bytes[14] << 16) | (bytes[15] << 24);
		return MakeDecimal(lo, mid, hi, num);
	}

	public decimal ReadDecimal()
	{
		FillBuffer(16);
		return DecimalFromBytes(buffer);
	}

	/// <summary>
	/// The length prefix counts bytes, not characters. Text is read in chunks of at most 128 bytes,
	/// and a string that fits in the first chunk is built directly without a StringBuilder.
	/// </summary>
	public string ReadString()
	{
		int num = 0;
		EnsureOpen();
		int nb = Read7BitEncodedInt();
		if (nb < 0)
		{
			throw new IOException();
		}
		if (nb == 0)
		{
			return string.Empty;
		}
		if (charBytes == null)
		{
			charBytes = new byte[128];
		}
		if (charBuffer == null)
		{
			charBuffer = new char[maxCharsSize];
		}
		StringBuilder stringBuilder = null;
		do
		{
			int num2 = ((nb - num > 128) ? 128 : (nb - num));
			int count = baseStream.ReadInto(charBytes, 0, num2);
			// A zero-byte read means the stream ended before the prefixed length was reached.
			if (count == 0)
			{
				throw new Exception();
			}
			// The decoder keeps partial multi-byte sequences between chunks, so a character cut at
			// a 128-byte boundary is completed on the next pass.
			int chars = decoder.GetChars(charBytes, 0, count, charBuffer, 0);
			if (num == 0 && count == nb)
			{
				return new string(charBuffer, 0, chars);
			}
			if (stringBuilder == null)
			{
				stringBuilder = new StringBuilder(nb);
			}
			stringBuilder.Append(charBuffer, 0, chars);
			num += count;
		}
		while (num < nb);
		return stringBuilder.ToString();
	}

	public int ReadCharsInto(char[] buffer, int index, int count)
	{
		if (buffer == null)
		{
			throw new ArgumentNullException(ObfuscatedStrings.GetString(1517060420), ObfuscatedStrings.GetString(1517060415));
		}
		if (index < 0)
		{
			throw new ArgumentOutOfRangeException();
		}
		if (count < 0)
		{
			throw new ArgumentOutOfRangeException();
		}
		if (buffer.Length - index < count)
		{
			throw new ArgumentException();
		}
		EnsureOpen();
		return InternalReadChars(buffer, index, count);
	}

	/// <summary>
	/// Returns how many characters were stored, which is less than count only when the stream runs
	/// out.
	/// </summary>
	private int InternalReadChars(char[] buffer, int index, int count)
	{
		int num = 0;
		int num2 = 0;
		int num3 = count;
		if (charBytes == null)
		{
			charBytes = new byte[128];
		}
		while (num3 > 0)
		{
			num2 = num3;
			// Converts the character count into a byte count: two bytes per char for
			// UnicodeEncoding, otherwise one byte per requested char, capped at 128.
			if (is2BytesPerChar)
			{
				num2 <<= 1;
			}
			if (num2 > 128)
			{
				num2 = 128;
			}
			if (isMemoryStream)
			{
				// Decodes straight out of the stream's backing array at the old position after
				// skipping past the bytes, so nothing is copied into charBytes.
				ByteBufferStream stream = baseStream;
				int position = stream.GetPosition();
				num2 = stream.SkipBytes(num2);
				if (num2 == 0)
				{
					return count - num3;
				}
				byte[] bytes = stream.GetBuffer();
				num = decoder.GetChars(bytes, position, num2, buffer, index);
			}
			else
			{
				num2 = baseStream.ReadInto(charBytes, 0, num2);
				if (num2 == 0)
				{
					return count - num3;
				}
				num = decoder.GetChars(charBytes, 0, num2, buffer, index);
			}
			// Advances by decoded characters, not bytes, so a UTF-8 chunk that ends mid-sequence
			// yields fewer chars and the loop asks again.
			num3 -= num;
			index += num;
		}
		return count;
	}

	/// <summary>
	/// Returns -1 at end of stream.
	/// </summary>
	private int InternalReadOneChar()
	{
		int num = 0;
		int num2 = 0;
		long offset = 0L;
		if (baseStream.CanSeek())
		{
			offset = baseStream.GetRelativePosition();
		}
		if (charBytes == null)
		{
			charBytes = new byte[128];
		}
		if (singleChar == null)
		{
			singleChar = new char[1];
		}
		// Feeds the decoder one byte at a time (two for UnicodeEncoding) until it emits a char.
		// For UTF-8 é, bytes C3 A9 return nothing on the first pass and é on the second.
		while (num == 0)
		{
			num2 = (is2BytesPerChar ? 2 : 1);
			int num3 = baseStream.ReadByte();
			charBytes[0] = (byte)num3;
			if (num3 == -1)
			{
				num2 = 0;
			}
			if (num2 == 2)
			{
				num3 = baseStream.ReadByte();
				charBytes[1] = (byte)num3;
				if (num3 == -1)
				{
					num2 = 1;
				}
			}
			if (num2 == 0)
			{
				return -1;
			}
			try
			{
				num = decoder.GetChars(charBytes, 0, num2, singleChar, 0);
			}
			catch
			{
				// On a decoding error the stream is moved back to where this read began before the
				// exception propagates.
				if (baseStream.CanSeek())
				{
					baseStream.Seek(offset - baseStream.GetRelativePosition(), SeekOrigin.Current);
				}
				throw;
			}
		}
		if (num == 0)
		{
			return -1;
		}
		return singleChar[0];
	}

	public char[] ReadCharArray(int count)
	{
		EnsureOpen();
		if (count < 0)
		{
			throw new ArgumentOutOfRangeException();
		}
		char[] array = new char[count];
		int num = InternalReadChars(array, 0, count);
		// A short read is trimmed into a smaller array. The copy length is doubled because
		// BlockCopy counts bytes and each char is two bytes.
		if (num != count)
		{
			char[] array2 = new char[num];
			Buffer.BlockCopy(array, 0, array2, 0, 2 * num);
			array = array2;
		}
		return array;
	}

	/// <summary>
	/// Performs a single stream read, so it can return fewer than count bytes.
	/// </summary>
	public int ReadBytesInto(byte[] buffer, int index, int count)
	{
		if (buffer == null)
		{
			throw new ArgumentNullException();
		}
		if (index < 0)
		{
			throw new ArgumentOutOfRangeException();
		}
		if (count < 0)
		{
			throw new ArgumentOutOfRangeException();
		}
		if (buffer.Length - index < count)
		{
			throw new ArgumentException();
		}
		EnsureOpen();
		return baseStream.ReadInto(buffer, index, count);
	}

	private void EnsureOpen()
	{
		if (baseStream == null)
		{
			throw new Exception();
		}
	}

	/// <summary>
	/// Loops until count bytes are read or the stream returns zero, then trims the result to what
	/// was actually read.
	/// </summary>
	public byte[] ReadByteArray(int count)
	{
		if (count < 0)
		{
			throw new ArgumentOutOfRangeException();
		}
		EnsureOpen();
		byte[] array = new byte[count];
		int num = 0;
		do
		{
			int num2 = baseStream.ReadInto(array, num, count);
			if (num2 == 0)
			{
				break;
			}
			num += num2;
			count -= num2;
		}
		while (count > 0);
		if (num != array.Length)
		{
			byte[] array2 = new byte[num];
			Buffer.BlockCopy(array, 0, array2, 0, num);
			array = array2;
		}
		return array;
	}

	/// <summary>
	/// Throws if the stream ends before count bytes arrive. A single byte takes the cheaper
	/// ReadByte path.
	/// </summary>
	private void FillBuffer(int count)
	{
		EnsureOpen();
		int num = 0;
		int num2 = 0;
		if (count == 1)
		{
			num2 = baseStream.ReadByte();
			if (num2 == -1)
			{
				throw new Exception();
			}
			buffer[0] = (byte)num2;
			return;
		}
		do
		{
			num2 = baseStream.ReadInto(buffer, num, count - num);
			if (num2 == 0)
			{
				throw new Exception();
			}
			num += num2;
		}
		while (num < count);
	}

	/// <summary>
	/// Each byte adds its low seven bits, least significant first, and a set high bit means more
	/// bytes follow; bytes 0x96 0x01 give 0x16 + (1 &lt;&lt; 7) = 150. A sixth byte throws
	/// FormatException.
	/// </summary>
	internal int Read7BitEncodedInt()
	{
		int num = 0;
		int num2 = 0;
		byte b;
		do
		{
			if (num2 == 35)
			{
				throw new FormatException();
			}
			b = ReadByte();
			num |= (b & 0x7F) << num2;
			num2 += 7;
		}
		while ((b & 0x80u) != 0);
		return num;
	}

	/// <summary>
	/// Because isMemoryStream is always set, this returns the stream's big-endian Int32, unlike the
	/// little-endian reads above.
	/// </summary>
	public int ReadInt32()
	{
		if (isMemoryStream)
		{
			return baseStream.ReadInt32BigEndian();
		}
		FillBuffer(4);
		return buffer[2] << 16 | buffer[3] << 24 | buffer[1] | (buffer[0] << 8);
	}
}
