/*
 * A typed value holding a ushort. It reports type tag 18 through GetIndex. SetValue(object)
 * narrows the common numeric types with plain casts and sends anything else through
 * Convert.ToUInt16. CopyFrom reads another typed value by switching on that value's tag, casting
 * it to the matching concrete class and converting the result to ushort. Clone and CopyFrom both
 * carry over the value type along with the number.
 */
using System;

internal sealed class UShortValue : TypedValueBase
{
	public ushort GetValue3()
	{
		return this.value;
	}

	public void SetValue(ushort newValue)
	{
		this.value = newValue;
	}

	[global::System.Runtime.CompilerServices.SpecialName]
	public override object GetValue()
	{
		return this.GetValue3();
	}

	[global::System.Runtime.CompilerServices.SpecialName]
	public override void SetValue(object newValue)
	{
		// These casts are unchecked by default, so out-of-range integers wrap; for example, int -1
		// becomes 65535. Floating values lose their fraction, so 3.7f becomes 3.
		if (newValue is short)
		{
			this.SetValue((ushort)((short)newValue));
			return;
		}
		if (newValue is int)
		{
			this.SetValue((ushort)((int)newValue));
			return;
		}
		if (newValue is long)
		{
			this.SetValue((ushort)((long)newValue));
			return;
		}
		if (newValue is uint)
		{
			this.SetValue((ushort)((uint)newValue));
			return;
		}
		if (newValue is ulong)
		{
			this.SetValue((ushort)((ulong)newValue));
			return;
		}
		if (newValue is float)
		{
			this.SetValue((ushort)((float)newValue));
			return;
		}
		if (newValue is double)
		{
			this.SetValue((ushort)((double)newValue));
			return;
		}
		// Other types, such as byte, ushort, decimal or string, go through Convert.ToUInt16. It
		// throws OverflowException for out-of-range values and FormatException for unparsable
		// strings, and returns 0 for null.
		this.SetValue(global::System.Convert.ToUInt16(newValue));
	}

	public override TypedValueBase Clone()
	{
		global::UShortValue copy = new global::UShortValue();
		copy.SetValue(this.value);
		copy.SetValueType(this.GetValueType());
		return copy;
	}

	[global::System.Runtime.CompilerServices.SpecialName]
	public override int GetIndex()
	{
		// This tag is what case 18 in CopyFrom matches when the source is another UShortValue.
		return 18;
	}

	public override TypedValueBase CopyFrom(TypedValueBase source)
	{
		// The value type is copied before the switch. If the tag is unknown, such as 5 or 9,
		// ArgumentOutOfRangeException is thrown after the type has already changed. A tag that
		// does not match the source's class throws InvalidCastException.
		this.SetValueType(source.GetValueType());
		switch (source.GetIndex())
		{
		case 1:
			this.SetValue(((global::ByteVariable)source).GetByteValue());
			break;
		case 2:
			this.SetValue((ushort)(int)((global::IntPtrValue)source).GetPointer());
			break;
		case 3:
			this.SetValue((ushort)(uint)((global::CodeValue)source).GetValue7());
			break;
		case 4:
			this.SetValue((ushort)((global::IntegerValue)source).GetValue5());
			break;
		case 6:
			// This path runs through Convert.ToByte, so the source byte value must be in 0 to 255
			// or it throws OverflowException.
			this.SetValue(global::System.Convert.ToByte(((global::ByteValue)source).GetByte()));
			break;
		case 7:
			this.SetValue((ushort)((global::DoubleValue)source).GetDouble());
			break;
		case 8:
			this.SetValue((ushort)((global::CharBox)source).GetChar());
			break;
		case 10:
			this.SetValue((ushort)((global::UintValue)source).GetStoredValue());
			break;
		case 14:
			this.SetValue((ushort)((global::BooleanValue)source).GetRawValue());
			break;
		case 15:
			this.SetValue((ushort)((global::ShortValue)source).ReadShort());
			break;
		case 16:
			// Unlike the cast cases, Convert.ToUInt16 is checked and throws on out-of-range
			// values.
			this.SetValue(global::System.Convert.ToUInt16(((global::BoxedValueData)source).GetValue4()));
			break;
		case 18:
			this.SetValue(((global::UShortValue)source).GetValue3());
			break;
		case 20:
			this.SetValue((ushort)((global::Int64Value)source).GetValue6());
			break;
		case 22:
			this.SetValue((ushort)((global::FloatSerializableValue)source).GetFloat());
			break;
		case 23:
			this.SetValue(global::System.Convert.ToUInt16(((global::BoxedValue2)source).GetBoxedValue()));
			break;
		default:
			throw new global::System.ArgumentOutOfRangeException();
		}
		return this;
	}

	private ushort value;
}
