/*
 * Exception whose message is always two fixed strings around a shared prefix, followed by the
 * caller's text, with an optional inner exception.
 */
using System;

internal sealed class GameException : Exception
{
    public GameException(string message)
        : base(string.Concat(ObfuscatedStrings.GetString(1517075493), ExceptionPrefix, ObfuscatedStrings.GetString(1517075479), message))
    {
    }

    public GameException(string message, Exception innerException)
        : base(string.Concat(ObfuscatedStrings.GetString(1517075493), ExceptionPrefix, ObfuscatedStrings.GetString(1517075479), message), innerException)
    {
    }

    /// <summary>
    /// Computed once when the type initializes; because it is public and not readonly, reassigning
    /// it changes every later message.
    /// </summary>
    public static string ExceptionPrefix = CODEERROR.CHECK_GAME_EXCEPTION.ToString(ObfuscatedStrings.GetString(1517076462));
}
