using System;

internal sealed class CharBox : TypedValueBase
{
    ulong _value;

    public ulong GetChar()
    {
        return _value;
    }

    public void SetChar(ulong value)
    {
        _value = value;
    }

    public override object GetValue()
    {
        return GetChar();
    }

    public override void SetValue(object value)
    {
        SetChar(Convert.ToUInt64(value));
    }

    public override int GetIndex()
    {
        return 8;
    }

    public override TypedValueBase CopyFrom(TypedValueBase other)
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
