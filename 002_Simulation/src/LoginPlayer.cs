internal static class LoginPlayer
{
    internal enum LoginPlayerOperations : byte
    {
        USER_TOKEN_KEY
    }
}
