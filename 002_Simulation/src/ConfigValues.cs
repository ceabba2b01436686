/*
 * Looks up typed configuration values by key, with a built-in table of defaults as fallback. The
 * static constructor fills that defaults table once. While the live table s_values is null,
 * lookups warn and read the defaults instead. A key found with the wrong type throws. A key
 * present only in the defaults is returned with a warning, and a key in neither logs an error and
 * returns false with default(T).
 */
using System;
using System.Collections.Generic;

    static class ConfigValues
    {
        static ConfigValues()
        {
            s_configLocation = ObfuscatedStrings.GetString(1517076363);

            // Dictionary.Add throws on a duplicate key, so every default key must be distinct;
            // otherwise the type initializer fails and every later use of the class throws
            // TypeInitializationException.
            Dictionary<string, object> defaults = new Dictionary<string, object>();
            defaults.Add(ObfuscatedStrings.GetString(1517076286), ObfuscatedStrings.GetString(1517076263));
            defaults.Add(ObfuscatedStrings.GetString(1517076221), ObfuscatedStrings.GetString(1517076192));
            defaults.Add(ObfuscatedStrings.GetString(1517074752), ObfuscatedStrings.GetString(1517076158));
            defaults.Add(ObfuscatedStrings.GetString(1517076116), ObfuscatedStrings.GetString(1517076091));
            defaults.Add(ObfuscatedStrings.GetString(1517076049), ObfuscatedStrings.GetString(1517076025));
            defaults.Add(ObfuscatedStrings.GetString(1517075991), ObfuscatedStrings.GetString(1517076978));
            defaults.Add(ObfuscatedStrings.GetString(1517076936), ObfuscatedStrings.GetString(1517076919));
            defaults.Add(ObfuscatedStrings.GetString(1517076871), ObfuscatedStrings.GetString(1517076845));
            defaults.Add(ObfuscatedStrings.GetString(1517076815), ObfuscatedStrings.GetString(1517076787));
            defaults.Add(ObfuscatedStrings.GetString(1517065983), ObfuscatedStrings.GetString(1517076749));
            defaults.Add(ObfuscatedStrings.GetString(1517076715), ObfuscatedStrings.GetString(1517076692));
            defaults.Add(ObfuscatedStrings.GetString(1517076656), ObfuscatedStrings.GetString(1517076622));
            defaults.Add(ObfuscatedStrings.GetString(1517076615), ObfuscatedStrings.GetString(1517076594));
            defaults.Add(ObfuscatedStrings.GetString(1517076534), ObfuscatedStrings.GetString(1517076509));
            defaults.Add(ObfuscatedStrings.GetString(1517077479), ObfuscatedStrings.GetString(1517077458));
            s_defaults = defaults;
        }

        public static bool TryGetValue<T>(string key, out T value)
        {
            // Reading the static field once into a local keeps the null check and the lookup on
            // the same table.
            Dictionary<string, object> values = s_values;
            if (values == null)
            {
                ErrorReporter.LogWarning(ObfuscatedStrings.GetString(1517077403), Environment.StackTrace, null, null);
                values = s_defaults;
            }

            object found;
            if (values.TryGetValue(key, out found))
            {
                // The type must match exactly as boxed, with no conversion: a stored string
                // requested as int fails this check and throws below.
                if (found is T)
                {
                    value = (T)found;
                    return true;
                }

                throw new Exception(ObfuscatedStrings.GetString(1517077345) + key + ObfuscatedStrings.GetString(1517062428));
            }

            // Reached only when the key is missing from the table just searched. If that table was
            // already the defaults, this second lookup misses as well and goes on to the error.
            if (s_defaults.TryGetValue(key, out found))
            {
                ErrorReporter.LogWarning(ObfuscatedStrings.GetString(1517077294) + key + ObfuscatedStrings.GetString(1517062428), null, null, null);
                // Unlike the first path, this cast is not checked first, so a default of another
                // type throws InvalidCastException.
                value = (T)found;
                return true;
            }

            ErrorReporter.Report(ObfuscatedStrings.GetString(1517077222) + key + ObfuscatedStrings.GetString(1517062428), (string)null, (string)null, (Dictionary<string, string>)null);
            value = default(T);
            return false;
        }

        static string s_configLocation;
        static Dictionary<string, object> s_values;
        static readonly Dictionary<string, object> s_defaults;
    }
