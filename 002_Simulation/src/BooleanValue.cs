using System;

internal sealed class BooleanValue : TypedValueBase
{
    sbyte _value;

    public sbyte GetRawValue()
    {
        return _value;
    }

    public void SetRawValue(sbyte value)
    {
        _value = value;
    }

    public override object GetValue()
    {
        return GetRawValue();
    }

    public override void SetValue(object value)
    {
        SetRawValue(unchecked((sbyte)Convert.ToInt64(value)));
    }

    public override int GetIndex()
    {
        return 14;
    }

    public override TypedValueBase CopyFrom(TypedValueBase other)
    {
        SetValueType(other.GetValueType());
        SetValue(other.GetValue());
        return this;
    }

    public override TypedValueBase Clone()
    {
        BooleanValue copy = new BooleanValue();
        copy.SetRawValue(_value);
        copy.SetValueType(GetValueType());
        return copy;
    }
}
