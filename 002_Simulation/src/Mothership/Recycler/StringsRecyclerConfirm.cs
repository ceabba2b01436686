namespace Mothership.Recycler
{
    internal static class StringsRecyclerConfirm
    {
        public static readonly string MESSAGE_PART_ONE = ObfuscatedStrings.GetString(1517000001);
        public static readonly string MESSAGE_PLACEHOLDER_CUBES = ObfuscatedStrings.GetString(1517000002);
        public static readonly string MESSAGE_PLACEHOLDER_ROBITS = ObfuscatedStrings.GetString(1517000003);
    }
}
