/*
 * Reads key:value lines from a fixed file path, opening the file on each call.
 */
using System.IO;

static class SaveFileChecker
{
    public static bool SaveFileExists()
    {
        return File.Exists(ObfuscatedStrings.GetString(1517058479));
    }

    public static void GetValue(string key, out string value)
    {
        value = null;
        if (!SaveFileExists())
            return;

        string[] lines = File.ReadAllLines(ObfuscatedStrings.GetString(1517058479));
        for (int i = 0; i < lines.Length; i++)
        {
            // Lines without a colon, or starting with one, are skipped; the first line whose
            // trimmed key matches (case-sensitive) wins.
            int separator = lines[i].IndexOf(':');
            if (separator > 0 && lines[i].Substring(0, separator).Trim() == key)
            {
                // Everything after the first colon is the value, so "a: b:c" gives "b:c"; with no
                // file or no match the value stays null.
                value = lines[i].Substring(separator + 1).Trim();
                return;
            }
        }
    }
}
