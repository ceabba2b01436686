using System;

internal sealed class CharValue : TypedValueBase
{
    char _value;

    public char GetCharValue()
    {
        return _value;
    }

    public void SetCharValue(char value)
    {
        _value = value;
    }

    public override object GetValue()
    {
        return GetCharValue();
    }

    public override void SetValue(object value)
    {
        SetCharValue(Convert.ToChar(value));
    }

    public override int GetIndex()
    {
        return 19;
    }

    public override TypedValueBase Merge(TypedValueBase other)
    {
        SetValueType(other.GetValueType());
        SetValue(other.GetValue());
        return this;
    }

    public override TypedValueBase Clone()
    {
        CharValue copy = new CharValue();
        copy.SetCharValue(_value);
        copy.SetValueType(GetValueType());
        return copy;
    }
}
