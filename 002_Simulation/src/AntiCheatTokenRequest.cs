internal sealed class AntiCheatTokenRequest : IAntiCheatRequest
{
}
