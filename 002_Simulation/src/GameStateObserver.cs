internal sealed class GameStateObserver
{
}
