/// <summary>
/// Provides a PauseStateService whose SetPaused accepts a flag and ignores it.
/// </summary>
internal sealed class BoolFlagListener : PauseStateService
{
    public BoolFlagListener()
    {
    }

    public void SetPaused(bool flag)
    {
    }
}
