internal sealed class GameTimeline
{
}
