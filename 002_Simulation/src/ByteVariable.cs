/*
 * Holds a single byte value and converts other typed values into it. SetValue takes a boxed number
 * and narrows it to a byte. CopyFrom reads the index that each TypedValueBase subclass reports
 * through GetIndex, casts the source to the matching class and narrows its value. GetIndex here
 * returns 1, which is the case CopyFrom uses for another ByteVariable. Clone builds a new instance
 * with the same byte and value type.
 */
using System;

internal sealed class ByteVariable : TypedValueBase
{
    public ByteVariable() {}

    //Serialized fields
    byte        _byteValue;

    public byte GetByteValue()
    {
        return _byteValue;
    }

    public void SetByteValue(byte value)
    {
        _byteValue = value;
    }

    //create a duplicate of the object
    public override TypedValueBase Clone()
    {
        var handledContent = new ByteVariable();
        handledContent.SetByteValue(_byteValue);
        handledContent.SetValueType(GetValueType());
        return handledContent;
    }

    public override object GetValue()
    {
        return GetByteValue();
    }

    //assign the correct value to the correct field
    public override void SetValue(object bite)
    {
        // Integer sources are cast, which in C#'s default unchecked context keeps only the low 8
        // bits, so an Int32 300 becomes 44 and -1 becomes 255; Single and Double sources are cast
        // too, and in-range values are truncated toward zero, so 3.9 becomes 3.
        if (bite is System.Int16)
        {
            SetByteValue((byte)((Int16) bite));
        }
        else if (bite is System.Int32)
        {
            SetByteValue((byte)((Int32) bite));
        }
        else if (bite is System.Int64)
        {
            SetByteValue((byte)((Int64) bite));
        }
        else if (bite is System.UInt16)
        {
            SetByteValue((byte)((UInt16) bite));
        }
        else if (bite is System.UInt32)
        {
            SetByteValue((byte)((UInt32) bite));
        }
        else if (bite is System.UInt64)
        {
            SetByteValue((byte)((UInt64) bite));
        }
        else if (bite is System.Single)
        {
            SetByteValue((byte)((System.Single) bite));
        }
        else if (bite is System.Double)
        {
            SetByteValue((byte)((Double) bite));
        }
        else
        {
            // Any other type, including a byte or a string, goes through Convert.ToByte, which
            // unlike the casts above throws OverflowException for values outside 0 to 255 and
            // returns 0 for null.
            SetByteValue(System.Convert.ToByte(bite));
        }
    }

    public override int GetIndex()
    {
        // Matches case 1 in CopyFrom, so copying from another ByteVariable reads its byte
        // directly.
        return 1;
    }

    //copy the properties of sourceObj to this object.
    public override TypedValueBase CopyFrom(TypedValueBase target)
    {
        // The value type is taken from the source before the switch, so it is already overwritten
        // when an unknown index ends in an exception.
        SetValueType(target.GetValueType());

        switch (target.GetIndex())
        {
            case 6:
                {
                    var ss = (ByteValue) target;
                    // Sources read through Convert.ToByte, here and in cases 23 and 16, throw
                    // OverflowException when out of range, while the cast cases wrap instead.
                    SetByteValue(Convert.ToByte(ss.GetByte()));
                    break;
                }
            case 1:
                {
                    var ss = (ByteVariable) target;
                    SetByteValue(ss.GetByteValue());
                    break;
                }
            case 15:
                {
                    var ss = (ShortValue) target;
                    SetByteValue((Byte)ss.ReadShort());
                    break;
                }
            case 4:
                {
                    var ss = (IntegerValue) target;
                    SetByteValue((Byte)ss.GetValue5());
                    break;
                }
            case 20:
                {
                    var ss = (Int64Value) target;
                    SetByteValue((Byte)ss.GetValue6());
                    break;
                }
            case 14:
                {
                    var ss = (BooleanValue) target;
                    SetByteValue((Byte)ss.GetRawValue());
                    break;
                }
            case 23:
                {
                    var ss = (BoxedValue2) target;
                    SetByteValue(Convert.ToByte((object)ss.GetBoxedValue()));
                    break;
                }
            case 7:
                {
                    var ss = (DoubleValue) target;
                    SetByteValue((Byte)ss.GetDouble());
                    break;
                }
            case 22:
                {
                    var ss = (FloatSerializableValue) target;
                    SetByteValue((Byte)ss.GetFloat());
                    break;
                }
            case 2:
                {
                    var ss = (IntPtrValue) target;
                    // The pointer is narrowed to int first and then to byte, so only its low 8
                    // bits survive.
                    SetByteValue((Byte)(int)ss.GetPointer());
                    break;
                }
            case 3:
                {
                    var ss = (CodeValue) target;
                    SetByteValue((Byte)(uint)ss.GetValue7());
                    break;
                }
            case 18:
                {
                    var ss = (UShortValue) target;
                    SetByteValue((Byte)ss.GetValue3());
                    break;
                }
            case 10:
                {
                    var ss = (UintValue) target;
                    SetByteValue((Byte)ss.GetStoredValue());
                    break;
                }
            case 8:
                {
                    var ss = (CharBox) target;
                    SetByteValue((Byte)ss.GetChar());
                    break;
                }
            case 16:
                {
                    var ss = (BoxedValueData) target;
                    SetByteValue(Convert.ToByte(ss.GetValue4()));
                    break;
                }
            default:
                // An index with no case here, such as one from a subclass not listed, throws
                // ArgumentOutOfRangeException.
                throw new ArgumentOutOfRangeException();
        }

        return this;
    }
}
