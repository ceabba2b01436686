using System;

internal sealed class ByteValue : TypedValueBase
{
    bool _value;

    public bool GetByte()
    {
        return _value;
    }

    public void SetByte(bool value)
    {
        _value = value;
    }

    public override object GetValue()
    {
        return GetByte();
    }

    public override void SetValue(object value)
    {
        SetByte(Convert.ToBoolean(value));
    }

    public override int GetIndex()
    {
        return 6;
    }

    public override TypedValueBase CopyFrom(TypedValueBase other)
    {
        SetValueType(other.GetValueType());
        SetValue(other.GetValue());
        return this;
    }

    public override TypedValueBase Clone()
    {
        ByteValue copy = new ByteValue();
        copy.SetByte(_value);
        copy.SetValueType(GetValueType());
        return copy;
    }
}
