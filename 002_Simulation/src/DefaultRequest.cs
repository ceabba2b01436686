/// <summary>
/// AltimeterTracker variant whose TicksPerUpdate override always returns 10.
/// </summary>
sealed class DefaultRequest : AltimeterTracker
{
    protected override int TicksPerUpdate()
    {
        return 10;
    }
}
