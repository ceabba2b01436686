/*
 * Holds a single float for a GUI component. PackData stores the value only when the argument's
 * runtime type is float and stores 0 for any other type. UnpackData returns it only when float is
 * requested.
 */
using System;

internal sealed class FloatDataContainer : Robocraft.GUI.IGenericComponentDataContainer
{
    private float _value;

    public FloatDataContainer(float value)
    {
        PackData(value);
    }

    public void PackData<T>(T data)
    {
        if (data.GetType() == typeof(float))
        {
            object boxed = data;
            _value = Convert.ToSingle(boxed);
        }
        else
        {
            _value = 0f;
        }
    }

    public T UnpackData<T>()
    {
        if (typeof(T) == typeof(float))
        {
            T result = (T)Convert.ChangeType(_value, typeof(T));
            return result;
        }
        _value = 0f;
        return default(T);
    }
}
