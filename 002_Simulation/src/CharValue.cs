using System;

internal sealed class CharValue : TypedValueBase
{
    char _value;

    public override object GetValue()
    {
        return _value;
    }

    public override void SetValue(object value)
    {
        _value = Convert.ToChar(value);
    }

    public override int GetIndex()
    {
        return 19;
    }

    public override TypedValueBase CopyFrom(TypedValueBase other)
    {
        SetValueType(other.GetValueType());
        SetValue(other.GetValue());
        return this;
    }

    public override TypedValueBase Clone()
    {
        CharValue copy = new CharValue();
        copy._value = _value;
        copy.SetValueType(GetValueType());
        return copy;
    }
}
