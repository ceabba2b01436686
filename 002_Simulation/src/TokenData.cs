internal sealed class TokenData
{
}
