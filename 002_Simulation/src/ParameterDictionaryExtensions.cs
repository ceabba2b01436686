/*
 * Uses enum values as byte keys in parameter dictionaries.
 */
using System;
using System.Collections.Generic;

internal static class ParameterDictionaryExtensions
{
    public static void AddParameter<T>(this Dictionary<byte, object> parameters, Enum key, T value)
    {
        // Throws if the key is already present or the enum value does not fit in a byte.
        parameters.Add(Convert.ToByte(key), value);
    }

    public static T GetParameter<T>(this Dictionary<byte, object> parameters, Enum key)
    {
        return (T)parameters[Convert.ToByte(key)];
    }
}
