internal interface RankComponent
{
    WeaponRaycast GetAimAssist();
}
