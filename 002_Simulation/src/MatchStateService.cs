internal sealed class MatchStateService
{
}
