internal class CubeEditService
{
}
