using System;

internal sealed class CharBox : TypedValueBase
{
    char _value;

    public char GetChar()
    {
        return _value;
    }

    public char fav()
    {
        return GetChar();
    }

    public void SetChar(char value)
    {
        _value = value;
    }

    public override object GetValue()
    {
        return GetChar();
    }

    public override void SetValue(object value)
    {
        SetChar(value is char ? (char)value : (char)Convert.ToUInt16(value));
    }

    public override int GetIndex()
    {
        return 8;
    }

    public override TypedValueBase Merge(TypedValueBase other)
    {
        SetValueType(other.GetValueType());
        SetValue(other.GetValue());
        return this;
    }

    public override TypedValueBase Clone()
    {
        CharBox copy = new CharBox();
        copy.SetChar(_value);
        copy.SetValueType(GetValueType());
        return copy;
    }
}
