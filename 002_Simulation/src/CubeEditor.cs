internal sealed class CubeEditor : CubeEditService
{
}
