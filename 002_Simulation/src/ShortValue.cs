/*
 * Holds a single short under type index 15. SetValue narrows common numeric boxes with plain casts
 * and falls back to Convert.ToInt16 for anything else. CopyFrom switches on the source's type
 * index to read its stored value with the matching accessor. Clone and CopyFrom carry the value
 * type along with the number.
 */
using System;

sealed class ShortValue : TypedValueBase
{
    public ShortValue (){}

    public short ReadShort ()
    {
        return Val;
    }

    public void WriteShort (short val)
    {
        Val = val;
    }

    #region Overrides of TypedValueBase

    public override object GetValue ()
    {
        return ReadShort();
    }

    public override void SetValue (object val)
    {
        // Casts run unchecked in the default context, so out-of-range integers wrap: an int of
        // 70000 is stored as 4464. Float and double casts drop the fraction, so 2.9 becomes 2.
        if (val is int)
        {
            WriteShort((short)(int)val);
            return;
        }
        if (val is long)
        {
            WriteShort((short)(long)val);
            return;
        }
        if (val is ushort)
        {
            WriteShort((short)(ushort)val);
            return;
        }
        if (val is uint)
        {
            WriteShort((short)(uint)val);
            return;
        }
        if (val is ulong)
        {
            WriteShort((short)(ulong)val);
            return;
        }
        if (val is float)
        {
            WriteShort((short)(float)val);
            return;
        }
        if (val is double)
        {
            WriteShort((short)(double)val);
            return;
        }
        // Convert.ToInt16 handles the remaining types, such as byte, bool, short or numeric
        // strings. It throws OverflowException on out-of-range values instead of wrapping, and a
        // null val gives 0.
        WriteShort(Convert.ToInt16(val));
    }

    public override TypedValueBase Clone ()
    {
        var shortCopy = new ShortValue();
        shortCopy.WriteShort(Val);
        shortCopy.SetValueType(GetValueType());
        return shortCopy;
    }

    public override int GetIndex ()
    {
        return 15;
    }

    public override TypedValueBase CopyFrom (TypedValueBase combiningSource)
    {
        // The value type is copied before the switch, so it has already changed when an unknown
        // index throws ArgumentOutOfRangeException.
        SetValueType(combiningSource.GetValueType());
        // Each case casts the source to the class its index belongs to, so a source whose index
        // and class don't match throws InvalidCastException.
        switch (combiningSource.GetIndex())
        {
            case 6:
                WriteShort(Convert.ToByte(((ByteValue) combiningSource).GetByte()));
                break;
            case 1:
                WriteShort(((ByteVariable) combiningSource).GetByteValue());
                break;
            case 14:
                WriteShort(((BooleanValue) combiningSource).GetRawValue());
                break;
            case 15:
                WriteShort(((ShortValue) combiningSource).ReadShort());
                break;
            case 4:
                // Wider integer and floating sources are narrowed with the same unchecked casts as
                // in SetValue.
                WriteShort((short)((IntegerValue) combiningSource).GetValue5());
                break;
            case 20:
                WriteShort((short)((Int64Value) combiningSource).GetValue6());
                break;
            case 23:
                WriteShort(Convert.ToInt16((object)((BoxedValue2) combiningSource).GetBoxedValue()));
                break;
            case 18:
                WriteShort((short)((UShortValue) combiningSource).GetValue3());
                break;
            case 10:
                WriteShort((short)((UintValue) combiningSource).GetStoredValue());
                break;
            case 8:
                WriteShort((short)((CharBox) combiningSource).GetChar());
                break;
            case 7:
                WriteShort((short)((DoubleValue) combiningSource).GetDouble());
                break;
            case 22:
                WriteShort((short)((FloatSerializableValue) combiningSource).GetFloat());
                break;
            case 2:
                WriteShort((short)(int)((IntPtrValue) combiningSource).GetPointer());
                break;
            case 16:
                WriteShort(Convert.ToInt16(((BoxedValueData) combiningSource).GetValue4()));
                break;
            default:
                throw new ArgumentOutOfRangeException ();
        }
        return this;
    }

    #endregion

    short Val;
}
