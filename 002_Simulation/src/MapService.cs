internal sealed class MapService
{
}
