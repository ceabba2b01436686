internal sealed class ScoreTracker
{
}
