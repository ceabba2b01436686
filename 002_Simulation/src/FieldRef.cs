/*
 * A value slot that refers to a field by pairing a target object with its FieldInfo. It reports
 * index 21, and CopyFrom accepts only sources reporting the same index.
 */
using System;
using System.Reflection;

sealed class FieldRef : ValueSlotBase
{
    public FieldRef()
    {
    }

    public object GetTarget()
    {
        return _target;
    }

    public void SetTarget(object target)
    {
        _target = target;
    }

    public FieldInfo GetField()
    {
        return _field;
    }

    public void SetField(FieldInfo field)
    {
        _field = field;
    }

    public override int GetIndex()
    {
        return 21;
    }

    public override TypedValueBase CopyFrom(TypedValueBase other)
    {
        // The value type is taken before the index check, so a source with any other index still
        // changes it before the exception is thrown.
        SetValueType(other.GetValueType());
        int index = other.GetIndex();
        if (index == 21)
        {
            SetTarget(((FieldRef)other).GetTarget());
            SetField(((FieldRef)other).GetField());
        }
        else
        {
            throw new ArgumentOutOfRangeException();
        }
        return this;
    }

    public override TypedValueBase Clone()
    {
        FieldRef copy = new FieldRef();
        // Shallow copy: the clone shares the same target object and the same FieldInfo.
        copy.SetTarget(_target);
        copy.SetField(_field);
        copy.SetValueType(GetValueType());
        return copy;
    }

    object _target;
    FieldInfo _field;
}
