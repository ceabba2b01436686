internal sealed class RegionService
{
}
