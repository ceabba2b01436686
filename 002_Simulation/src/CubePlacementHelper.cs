internal sealed class CubePlacementHelper
{
}
