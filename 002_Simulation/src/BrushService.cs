internal sealed class BrushService
{
}
