namespace Mothership.Recycler
{
    internal static class StringsRecyclerBelowStarting
    {
        public static readonly string TITLE = ObfuscatedStrings.GetString(1517000004);
        public static readonly string MESSAGE = ObfuscatedStrings.GetString(1517000005);
    }
}
