/*
 * Exception type constructed from a Unity WWW request object.
 */
using System;
using UnityEngine;

internal sealed class WwwLoadException : Exception
{
    public WwwLoadException(WWW www)
    {
    }
}
