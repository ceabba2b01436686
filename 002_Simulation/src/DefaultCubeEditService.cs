internal sealed class DefaultCubeEditService : CubeEditService
{
}
