internal interface IWeaponRotationShotState
{
    float GetRotationVelocity();
    bool IsRotatingQuickly();
}
