internal sealed class WeaponEffectsFactory
{
}
