internal sealed class BoolFlagListener : PauseStateService
{
    public BoolFlagListener()
    {
    }

    public void OnFlagChanged(bool flag)
    {
    }
}
