/*
 * Stores one 32-bit unsigned value behind the TypedValueBase interface and reports index 10.
 * SetValue accepts several boxed numeric types, and CopyFrom reads another TypedValueBase through
 * the getter that matches that value's index. Both convert the result to uint. Clone copies both
 * the value and its value type.
 */
using System;

internal sealed class UintValue : TypedValueBase
{
    private uint _value;

    public uint GetStoredValue()
    {
        return _value;
    }

    public void SetStoredValue(uint value)
    {
        _value = value;
    }

    public override object GetValue()
    {
        return GetStoredValue();
    }

    public override void SetValue(object value)
    {
        // Each boxed number is unboxed to its exact type before the cast, because unboxing a boxed
        // short straight to uint throws InvalidCastException.
        if (value is short)
        {
            // In the default unchecked context these casts wrap or truncate: a short of -1 becomes
            // 4294967295, and a float of 3.7 becomes 3.
            SetStoredValue((uint)(short)value);
            return;
        }
        if (value is int)
        {
            SetStoredValue((uint)(int)value);
            return;
        }
        if (value is long)
        {
            SetStoredValue((uint)(long)value);
            return;
        }
        if (value is ulong)
        {
            SetStoredValue((uint)(ulong)value);
            return;
        }
        if (value is float)
        {
            SetStoredValue((uint)(float)value);
            return;
        }
        if (value is double)
        {
            SetStoredValue((uint)(double)value);
            return;
        }
        // Any other type, such as byte, uint or string, goes through Convert.ToUInt32. A null
        // value gives 0, and a value that does not fit throws OverflowException.
        SetStoredValue(Convert.ToUInt32(value));
    }

    public override TypedValueBase Clone()
    {
        UintValue clone = new UintValue();
        clone.SetStoredValue(_value);
        clone.SetValueType(GetValueType());
        return clone;
    }

    public override int GetIndex()
    {
        return 10;
    }

    public override TypedValueBase CopyFrom(TypedValueBase other)
    {
        // The value type is copied before the switch, so an unsupported index throws with the type
        // already changed.
        SetValueType(other.GetValueType());
        // Each case casts other to the class paired with its index and reads it through that
        // class's getter; the numeric cases use the same unchecked casts as SetValue.
        switch (other.GetIndex())
        {
            case 6:
                SetStoredValue(Convert.ToByte(((ByteValue)other).GetByte()));
                break;
            case 1:
                SetStoredValue(((ByteVariable)other).GetByteValue());
                break;
            case 15:
                SetStoredValue((uint)((ShortValue)other).ReadShort());
                break;
            case 4:
                SetStoredValue((uint)((IntegerValue)other).GetValue5());
                break;
            case 14:
                SetStoredValue((uint)((BooleanValue)other).GetRawValue());
                break;
            case 18:
                SetStoredValue(((UShortValue)other).GetValue3());
                break;
            case 10:
                SetStoredValue(((UintValue)other).GetStoredValue());
                break;
            case 20:
                SetStoredValue((uint)((Int64Value)other).GetValue6());
                break;
            case 8:
                SetStoredValue((uint)((CharBox)other).GetChar());
                break;
            case 23:
                SetStoredValue(Convert.ToUInt32((object)((BoxedValue2)other).GetBoxedValue()));
                break;
            case 16:
                SetStoredValue(Convert.ToUInt32(((BoxedValueData)other).GetValue4()));
                break;
            case 2:
                SetStoredValue((uint)(int)((IntPtrValue)other).GetPointer());
                break;
            case 3:
                SetStoredValue((uint)((CodeValue)other).GetValue7());
                break;
            case 22:
                SetStoredValue((uint)((FloatSerializableValue)other).GetFloat());
                break;
            case 7:
                SetStoredValue((uint)((DoubleValue)other).GetDouble());
                break;
            default:
                throw new ArgumentOutOfRangeException();
        }
        return this;
    }
}
