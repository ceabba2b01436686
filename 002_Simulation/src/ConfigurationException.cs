/*
 * Exception type that only passes its message to Exception.
 */
using System;
using UnityEngine;

internal sealed class ConfigurationException : Exception
{
    public ConfigurationException(string message) : base(message)
    {
    }
}
