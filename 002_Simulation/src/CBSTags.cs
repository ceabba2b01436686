internal static class CBSTags
{
    public const string ANALYTICS = "[ANALYTICS] ";
}
