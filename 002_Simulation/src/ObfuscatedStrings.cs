public static class ObfuscatedStrings
{
    public static string GetString(int id)
    {
        return "str" + id;
    }
}
