namespace Mothership.Recycler
{
    internal static class StringsRecyclerConfirm
    {
        public static readonly string MESSAGE_PART_ONE = "MESSAGE_PART_ONE";
        public static readonly string MESSAGE_PLACEHOLDER_CUBES = "MESSAGE_PLACEHOLDER_CUBES";
        public static readonly string MESSAGE_PLACEHOLDER_ROBITS = "MESSAGE_PLACEHOLDER_ROBITS";
    }
}
