namespace Mothership.Recycler
{
    internal static class StringsRecyclerBelowStarting
    {
        public static readonly string TITLE = "TITLE";
        public static readonly string MESSAGE = "MESSAGE";
    }
}
