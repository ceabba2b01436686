/*
 * Checks a message against a regex plus a start and end rule, strips two substrings from accepted
 * messages, and separately tests for a marker substring.
 */
using System;
using System.Text.RegularExpressions;

static class TextFilters
{
    private static readonly Regex IS_VALID_MESSAGE = new Regex(ObfuscatedStrings.GetString(1517034666));

    /// <summary>
    /// Returns false and leaves the message unchanged for null, empty or non-matching text, or text
    /// that starts or ends with the given string. Otherwise it strips and returns true.
    /// </summary>
    public static bool TryClean(ref string message)
    {
        if(string.IsNullOrEmpty(message))
            return false;

        var match = IS_VALID_MESSAGE.Match(message);

        if(!match.Success || message.StartsWith(ObfuscatedStrings.GetString(1517060744)) || message.EndsWith(ObfuscatedStrings.GetString(1517060744)))
            return false;

        // Stripping happens only after validation, so a message can become empty even though true
        // is returned.
        message = message.Replace(ObfuscatedStrings.GetString(1517046131), string.Empty);
        message = message.Replace(ObfuscatedStrings.GetString(1517041729), string.Empty);

        return true;
    }

    /// <summary>
    /// The message is only read, not rewritten; null or empty returns false.
    /// </summary>
    public static bool HasMarker(ref string message)
    {
        if (string.IsNullOrEmpty(message))
            return false;

        return message.Contains(ObfuscatedStrings.GetString(1517046123));
    }
}
