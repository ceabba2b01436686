internal sealed class CubeRotationService
{
}
