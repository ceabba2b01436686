/*
 * Abstract holder for one boxed value, with an index and copy and clone operations. The value's
 * type is recorded separately through SetValueType.
 */
using System;

internal abstract class TypedValueBase
{
    Type _valueType;

    public abstract object GetValue();

    public abstract void SetValue(object value);

    public abstract int GetIndex();

    public abstract TypedValueBase CopyFrom(TypedValueBase other);

    public abstract TypedValueBase Clone();

    public virtual bool IsNull()
    {
        return false;
    }

    public Type GetValueType()
    {
        return _valueType;
    }

    public void SetValueType(Type valueType)
    {
        _valueType = valueType;
    }
}
