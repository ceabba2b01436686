/*
 * Holds an arbitrary object as a typed value, exposing it through the TypedValueBase get and set
 * overrides and always reporting index 16.
 */
using ExitGames.Client.Photon;
using Svelto.Command;
using Svelto.DataStructures;
using Svelto.ESX;
using Svelto.ObjectManagement;
using Svelto.ServiceLayer;
using Svelto.Utilities;
using Svelto.WeakEvents;
using System.Runtime.CompilerServices;
using UnityEngine;

internal sealed class BoxedValueData : TypedValueBase
{
    object _value;

    public object GetValue4()
    {
        return _value;
    }

    public void SetValue3(object value)
    {
        this._value = value;
    }

    public override object GetValue() { return GetValue4(); }
    public override void SetValue(object value) { SetValue3(value); }
    public override int GetIndex() { return 16; }

    /// <summary>
    /// Takes both the value type and the value from other, then returns this so calls can be
    /// chained.
    /// </summary>
    public override TypedValueBase CopyFrom(TypedValueBase other)
    {
        SetValueType(other.GetValueType());
        SetValue3(other.GetValue());

        return this;
    }

    public override TypedValueBase Clone()
    {
        BoxedValueData copy = new BoxedValueData();
        // Only the reference is copied, so the clone and this instance point at the same object.
        copy.SetValue3(_value);
        
        copy.SetValueType(GetValueType());

        return copy;
    }
}
