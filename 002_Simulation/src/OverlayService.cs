internal sealed class OverlayService
{
}
