internal sealed class BattleCubeEditService : CubeEditService
{
}
