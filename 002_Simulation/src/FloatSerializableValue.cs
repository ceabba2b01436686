/*
 * Stores a float as the typed value with index 22. Clone copies both the float and the value type.
 * CopyFrom first takes the source's value type, then converts the source's value to float
 * according to the source's index.
 */
using System;

internal sealed class FloatSerializableValue : TypedValueBase
{
	private float value;

	public float GetFloat()
	{
		return value;
	}

	public void SetFloat(float newValue)
	{
		value = newValue;
	}

	public override object GetValue()
	{
		return GetFloat();
	}

	public override void SetValue(object newValue)
	{
		SetFloat(Convert.ToSingle(newValue));
	}

	public override TypedValueBase Clone()
	{
		FloatSerializableValue copy = new FloatSerializableValue();
		copy.SetFloat(value);
		copy.SetValueType(GetValueType());
		return copy;
	}

	public override int GetIndex()
	{
		return 22;
	}

	public override TypedValueBase CopyFrom(TypedValueBase source)
	{
		SetValueType(source.GetValueType());
		// The cast for each case assumes the index identifies the concrete source class; an index
		// not listed throws ArgumentOutOfRangeException, after the value type has already been
		// overwritten.
		switch (source.GetIndex())
		{
		case 22:
			SetFloat(((FloatSerializableValue)source).GetFloat());
			break;
		case 1:
			SetFloat(((ByteVariable)source).GetByteValue());
			break;
		case 15:
			SetFloat(((ShortValue)source).ReadShort());
			break;
		case 4:
			SetFloat(((IntegerValue)source).GetValue5());
			break;
		case 20:
			SetFloat(((Int64Value)source).GetValue6());
			break;
		case 14:
			SetFloat(((BooleanValue)source).GetRawValue());
			break;
		case 18:
			SetFloat(((UShortValue)source).GetValue3());
			break;
		case 10:
			// Wide integers and doubles can lose precision here, for example 16777217 becomes
			// 16777216 as a float.
			SetFloat((float)((UintValue)source).GetStoredValue());
			break;
		case 8:
			SetFloat((float)((CharBox)source).GetChar());
			break;
		case 7:
			SetFloat((float)((DoubleValue)source).GetDouble());
			break;
		case 23:
			SetFloat(Convert.ToSingle((object)((BoxedValue2)source).GetBoxedValue()));
			break;
		case 16:
			SetFloat((float)((BoxedValueData)source).GetValue4());
			break;
		default:
			throw new ArgumentOutOfRangeException();
		}
		// Returns this so the call can be chained.
		return this;
	}
}
