internal sealed class AimState
{
    public float MaxSpeed;
    public float MaxTurnRate;
    public bool HasShield;
    public bool HasAmmo;
    public bool IsReloading;
    public bool IsScoped;
    public bool IsAiming;

    public AimState()
    {
    }

    public AimState(float maxSpeed, float maxTurnRate, bool hasShield, bool hasAmmo, bool isReloading, bool isScoped, bool isAiming)
    {
        MaxSpeed = maxSpeed;
        MaxTurnRate = maxTurnRate;
        HasShield = hasShield;
        HasAmmo = hasAmmo;
        IsReloading = isReloading;
        IsScoped = isScoped;
        IsAiming = isAiming;
    }
}
