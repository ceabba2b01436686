internal sealed class LocalCubeEditService : CubeEditService
{
}
