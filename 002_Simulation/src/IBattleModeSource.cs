using Svelto.ES.Legacy;

internal interface IBattleModeSource : IComponent
{
}
