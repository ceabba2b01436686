/// <summary>
/// Mutable pair of integer X and Y grid coordinates.
/// </summary>
internal sealed class GridPosition
{
    public int X;
    public int Y;
}
