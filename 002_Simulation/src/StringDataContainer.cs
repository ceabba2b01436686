/*
 * Holds one string for a generic GUI data container. PackData keeps the value only when T is
 * string and stores an empty string otherwise. UnpackData returns the string only when T is
 * string; for any other T it clears the stored text and returns default(T). Packing a null string
 * keeps null.
 */
using System;
using Robocraft.GUI;

internal sealed class StringDataContainer : IGenericComponentDataContainer
{
    string _coinCostText;

    public StringDataContainer(string coinCostText)
    {
        this.PackData(coinCostText);
    }

    public void PackData<T>(T data)
    {
        if (typeof(T) == typeof(string))
        {
            _coinCostText = (data as string);
        }
        else
        {
            _coinCostText = string.Empty;
        }
    }

    public T UnpackData<T>()
    {
        if (typeof(T) == typeof(string))
        {
            var returnData = (T)Convert.ChangeType(_coinCostText, typeof(T));
            return returnData;
        }
        else
        {
            _coinCostText = string.Empty;
            return default(T);
        }
    }
}
