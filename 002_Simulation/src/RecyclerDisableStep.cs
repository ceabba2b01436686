internal sealed class RecyclerDisableStep : TopBarController
{
    public override void __na9183bdab40a67adb8faaf2a()
    {
        buildModeBar.DisableRecyclerAndForge();
    }
}
