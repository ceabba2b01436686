using System;

internal sealed class DoubleValue : TypedValueBase
{
    double _value;

    public double GetDouble()
    {
        return _value;
    }

    public void SetDouble(double value)
    {
        _value = value;
    }

    public override object GetValue()
    {
        return GetDouble();
    }

    public override void SetValue(object value)
    {
        SetDouble(Convert.ToDouble(value));
    }

    public override int GetIndex()
    {
        return 7;
    }

    public override TypedValueBase CopyFrom(TypedValueBase other)
    {
        SetValueType(other.GetValueType());
        SetValue(other.GetValue());
        return this;
    }

    public override TypedValueBase Clone()
    {
        DoubleValue copy = new DoubleValue();
        copy.SetDouble(_value);
        copy.SetValueType(GetValueType());
        return copy;
    }
}
