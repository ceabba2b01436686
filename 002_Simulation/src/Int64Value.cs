/// <summary>
/// Stores a long and converts it to and from other typed values. SetValue(object) casts ulong,
/// float and double directly. In an unchecked context, a ulong above long.MaxValue therefore wraps
/// to a negative number, and fractions truncate toward zero (2.9 gives 2, -2.9 gives -2). Any other
/// type goes through Convert.ToInt64. GetIndex returns 20 as this type's tag. CopyFrom first copies
/// the other value's type, then switches on its tag, casts it to the matching class and reads its
/// value. An unlisted tag throws ArgumentOutOfRangeException. Clone copies both the value and the
/// value type into a new instance.
/// </summary>
internal sealed class Int64Value : TypedValueBase
{
    public long GetValue6()
    {
        return this.value;
    }

    public void SetValue(long value)
    {
        this.value = value;
    }

    [global::System.Runtime.CompilerServices.SpecialName]
    public override object GetValue()
    {
        return this.GetValue6();
    }

    [global::System.Runtime.CompilerServices.SpecialName]
    public override void SetValue(object value)
    {
        if (value is ulong)
        {
            this.SetValue((long)((ulong)value));
            return;
        }
        if (value is float)
        {
            this.SetValue((long)((float)value));
            return;
        }
        if (value is double)
        {
            this.SetValue((long)((double)value));
            return;
        }
        this.SetValue(global::System.Convert.ToInt64(value));
    }

    public override TypedValueBase Clone()
    {
        Int64Value copy = new Int64Value();
        copy.SetValue(this.value);
        copy.SetValueType(this.GetValueType());
        return copy;
    }

    [global::System.Runtime.CompilerServices.SpecialName]
    public override int GetIndex()
    {
        return 20;
    }

    public override TypedValueBase CopyFrom(TypedValueBase other)
    {
        SetValueType(other.GetValueType());
        switch (other.GetIndex())
        {
            case 6:
                this.SetValue(global::System.Convert.ToByte(((ByteValue)other).GetByte()));
                break;
            case 1:
                this.SetValue(((ByteVariable)other).GetByteValue());
                break;
            case 15:
                this.SetValue(((ShortValue)other).ReadShort());
                break;
            case 4:
                this.SetValue(((IntegerValue)other).GetValue5());
                break;
            case 14:
                this.SetValue((long)((BooleanValue)other).GetRawValue());
                break;
            case 18:
                this.SetValue(((UShortValue)other).GetValue3());
                break;
            case 10:
                this.SetValue(((UintValue)other).GetStoredValue());
                break;
            case 20:
                this.SetValue(((Int64Value)other).GetValue6());
                break;
            case 8:
                this.SetValue(((CharBox)other).GetChar());
                break;
            case 23:
                this.SetValue(global::System.Convert.ToInt64(((BoxedValue2)other).GetBoxedValue()));
                break;
            case 16:
                this.SetValue(global::System.Convert.ToInt64(((BoxedValueData)other).GetValue4()));
                break;
            case 2:
                this.SetValue((long)((IntPtrValue)other).GetPointer());
                break;
            case 3:
                this.SetValue((long)((CodeValue)other).GetValue7());
                break;
            case 22:
                this.SetValue((long)((FloatSerializableValue)other).GetFloat());
                break;
            case 7:
                this.SetValue((long)((DoubleValue)other).GetDouble());
                break;
            default:
                throw new global::System.ArgumentOutOfRangeException();
        }
        return this;
    }

    private long value;
}
