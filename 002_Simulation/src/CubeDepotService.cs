internal sealed class CubeDepotService
{
}
