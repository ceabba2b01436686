internal interface IWeaponRaycastComponent
{
    WeaponRaycast GetWeaponRaycast();
}
