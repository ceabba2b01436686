internal sealed class RecyclerDisableStep : TopBarController
{
    public override void Refresh()
    {
        buildModeBar.DisableRecyclerAndForge();
    }
}
