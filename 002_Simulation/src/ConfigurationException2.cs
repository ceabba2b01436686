using System;

internal sealed class ConfigurationException2 : Exception
{
    public ConfigurationException2(int code, string message)
      : base(string.Concat(ObfuscatedStrings.GetString(1517057358), code.ToString(), ObfuscatedStrings.GetString(1517057309), message))
    {
    }
}
