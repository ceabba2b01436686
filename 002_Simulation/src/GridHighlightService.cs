internal sealed class GridHighlightService
{
}
