internal interface IAimDataComponent
{
    WeaponRaycast GetAimData();

    WeaponRaycast GetAimAssist();
}
