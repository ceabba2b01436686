/*
 * Log has an empty body, and because of the Conditional attribute, calls to it are removed at
 * compile time unless DEBUG is defined.
 */
using System.Diagnostics;

internal sealed class DebugLog
{
    [Conditional("DEBUG")]
    public static void Log(string message)
    {
    }
}
