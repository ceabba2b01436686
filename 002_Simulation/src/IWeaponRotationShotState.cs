internal interface IWeaponRotationShotState
{
    float __nf206f898dfa769435522d860();
    bool IsRotatingQuickly();
}
