internal interface IWeaponRotationShotState
{
    float __nf206f898dfa769435522d860();
    bool __n644de152ef25070efda3e519();
}
