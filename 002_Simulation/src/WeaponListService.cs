internal sealed class WeaponListService
{
}
