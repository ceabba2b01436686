internal sealed class CubeRequirement
{
}
