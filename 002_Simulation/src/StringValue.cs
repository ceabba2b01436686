using System;

internal sealed class StringValue : TypedValueBase
{
    string _value;

    public override object GetValue()
    {
        return _value;
    }

    public override void SetValue(object value)
    {
        _value = value == null ? null : Convert.ToString(value);
    }

    public override bool IsNull()
    {
        return _value == null;
    }

    public override int GetIndex()
    {
        return 17;
    }

    public override TypedValueBase CopyFrom(TypedValueBase other)
    {
        SetValueType(other.GetValueType());
        SetValue(other.GetValue());
        return this;
    }

    public override TypedValueBase Clone()
    {
        StringValue copy = new StringValue();
        copy._value = _value;
        copy.SetValueType(GetValueType());
        return copy;
    }
}
