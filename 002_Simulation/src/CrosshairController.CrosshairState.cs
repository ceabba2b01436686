internal partial class CrosshairController
{
    internal enum CrosshairState
    {
        Normal,
        Hit,
        Destroyed
    }
}
