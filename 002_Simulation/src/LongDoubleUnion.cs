/*
 * Overlays a long and a double on the same eight bytes. Writing one field and reading the other
 * reinterprets the bit pattern without any numeric conversion.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Explicit)]
internal struct LongDoubleUnion
{
	public LongDoubleUnion(double newvalue)
	{
		// Every field must be assigned in a struct constructor, so the overlapping field is zeroed
		// first and then overwritten by the real value.
		this.asLong = 0L;
		this.asDouble = newvalue;
	}

	public LongDoubleUnion(long newvalue)
	{
		this.asDouble = 0.0;
		this.asLong = newvalue;
	}

	public void SetLong(long newvalue)
	{
		this.asDouble = 0.0;
		this.asLong = newvalue;
	}

	[FieldOffset(0)]
	public long asLong;

	[FieldOffset(0)]
	public double asDouble;
}
