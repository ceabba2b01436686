using Svelto.ES.Legacy;

internal sealed class BattleHudController : IComponent
{
}
