internal sealed class PlayerDataProvider : IPlayerDataProvider
{
}
