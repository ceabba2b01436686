internal sealed class BattleCubeEditService : EntityController
{
}
