/*
 * Holds an int inside the TypedValueBase family. GetIndex returns 4 to tag this type, and CopyFrom
 * reads another value's index to choose the cast that turns its payload into an int. Clone copies
 * both the number and the value type.
 */
using System;

sealed class IntegerValue : TypedValueBase
{
	public IntegerValue() { }

	public int GetValue5()
	{
		return _value;
	}

	public void SetValue(int value)
	{
		_value = value;
	}

	override public object GetValue()
	{
		return GetValue5();
    }

	override public void SetValue(object value)
	{
		// Casts here run unchecked by default: a long 4294967297 keeps its low 32 bits and becomes
		// 1, and 2.9f truncates to 2.
		if (value is long)
		{
			SetValue((int)(long)value);
			return;
		}
		if (value is ushort)
		{
			SetValue((ushort)value);
			return;
		}
		if (value is uint)
		{
			SetValue((int)(uint)value);
			return;
		}
		if (value is ulong)
		{
			SetValue((int)(ulong)value);
			return;
		}
		if (value is float)
		{
			SetValue((int)(float)value);
			return;
		}
		if (value is double)
		{
			SetValue((int)(double)value);
			return;
		}
		// Any other type goes through Convert.ToInt32, which throws on input it cannot convert or
		// that is out of range, and returns 0 for null.
		SetValue(Convert.ToInt32(value));
	}

    override public TypedValueBase Clone()
    {
		IntegerValue _v0 = new IntegerValue();

		_v0.SetValue(_value);
		_v0.SetValueType(GetValueType());

		return _v0;
	}

	override public int GetIndex()
	{
		return 4;
	}

	override public TypedValueBase CopyFrom(TypedValueBase value)
	{
		// The value type is set before the switch, so it has already changed when an unknown index
		// throws.
		SetValueType(value.GetValueType());

		switch (value.GetIndex())
		{
			case 6:
				SetValue(Convert.ToByte(((ByteValue)value).GetByte()));
				break;
			case 1:
				SetValue(((ByteVariable)value).GetByteValue());
				break;
			case 15:
				SetValue(((ShortValue)value).ReadShort());
				break;
			// Another IntegerValue is copied directly with no conversion.
			case 4:
				SetValue(((IntegerValue)value).GetValue5());
				break;
			case 14:
				SetValue(((BooleanValue)value).GetRawValue());
				break;
			case 18:
				SetValue(((UShortValue)value).GetValue3());
				break;
			case 20:
				SetValue(Convert.ToInt32(((Int64Value)value).GetValue6()));
				break;
			case 23:
				SetValue(Convert.ToInt32((object)((BoxedValue2)value).GetBoxedValue()));
				break;
			case 16:
				SetValue(Convert.ToInt32(((BoxedValueData)value).GetValue4()));
				break;
			case 2:
				SetValue((int)((IntPtrValue)value).GetPointer());
				break;
			case 3:
				SetValue((int)(uint)((CodeValue)value).GetValue7());
				break;
			case 22:
				SetValue((int)((FloatSerializableValue)value).GetFloat());
				break;
			case 7:
				SetValue((int)((DoubleValue)value).GetDouble());
				break;
			case 8:
				SetValue((int)((CharBox)value).GetChar());
				break;
			case 10:
				SetValue((int)((UintValue)value).GetStoredValue());
				break;
			// An unmatched index throws; on success this is returned so calls can be chained.
			default:
				throw new ArgumentOutOfRangeException();
		}
		
		return this;
	}

	int _value;
}
