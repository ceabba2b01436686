internal sealed class GameStateTracker
{
}
