using System;

internal sealed class IntPtrValue : TypedValueBase
{
    IntPtr _value;

    public IntPtr GetPointer()
    {
        return _value;
    }

    public void SetPointer(IntPtr value)
    {
        _value = value;
    }

    public override object GetValue()
    {
        return GetPointer();
    }

    public override void SetValue(object value)
    {
        SetPointer(value is IntPtr ? (IntPtr)value : new IntPtr(Convert.ToInt64(value)));
    }

    public override int GetIndex()
    {
        return 2;
    }

    public override TypedValueBase CopyFrom(TypedValueBase other)
    {
        SetValueType(other.GetValueType());
        SetValue(other.GetValue());
        return this;
    }

    public override TypedValueBase Clone()
    {
        IntPtrValue copy = new IntPtrValue();
        copy.SetPointer(_value);
        copy.SetValueType(GetValueType());
        return copy;
    }
}
