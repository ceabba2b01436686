using System;

internal sealed class BoxedValue2 : TypedValueBase
{
    Enum _value;

    public BoxedValue2()
    {
    }

    public BoxedValue2(Enum value)
    {
        _value = value;
        SetValueType(value.GetType());
    }

    public Enum GetBoxedValue()
    {
        return _value;
    }

    public void SetBoxedValue(Enum value)
    {
        _value = value;
    }

    public override object GetValue()
    {
        return GetBoxedValue();
    }

    public override void SetValue(object value)
    {
        Enum enumValue = value as Enum;
        if (enumValue == null)
        {
            Type enumType = _value != null ? _value.GetType() : GetValueType();
            enumValue = (Enum)Enum.ToObject(enumType, value);
        }
        SetBoxedValue(enumValue);
    }

    public override int GetIndex()
    {
        return 23;
    }

    public override TypedValueBase CopyFrom(TypedValueBase other)
    {
        SetValue(other.GetValue());
        return this;
    }

    public override TypedValueBase Clone()
    {
        BoxedValue2 copy = new BoxedValue2();
        copy.SetBoxedValue(_value);
        copy.SetValueType(GetValueType());
        return copy;
    }
}
