using System.IO;

static class SaveFileChecker
{
    public static bool SaveFileExists()
    {
        return File.Exists(ObfuscatedStrings.GetString(1517058479));
    }
}
