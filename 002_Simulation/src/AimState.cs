internal sealed class AimState
{
    public float MaxSpeed;
    public float MaxTurnRate;
    public bool HasShield;
    public bool HasAmmo;
    public bool IsReloading;
    public bool IsScoped;
    public bool IsAiming;

    public float directionX { get { return MaxSpeed; } }
    public float directionY { get { return MaxTurnRate; } }
    public bool blockedLeft { get { return HasShield; } }
    public bool blockedRight { get { return HasAmmo; } }
    public bool blockedBack { get { return IsReloading; } }
    public bool highlighted { get { return IsScoped; } }
    public bool hidden { get { return IsAiming; } }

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
