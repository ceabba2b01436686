internal interface IAimDataComponent
{
    WeaponRaycast GetAimData();
}
