internal interface AudioView
{
    int ownerId { get; }
    int ownerTeam { get; }
    int shooterId { get; }
    bool isLocal { get; }
    bool skipShields { get; }
    bool effectsEnabled { get; }

    int GetOwnerId();
    int playerID { get; }
    int GetPlayerId();
    bool GetFiringPlayerId();
    int GetWeaponId();
    int GetTeam();
    int GetOwnerPlayerId();
    int GetIgnoredLayer();
    int GetSplashIgnoredLayer();
    bool IsLocallyOwned();
    bool IsOnSecondaryTeam();
    bool IsPredicted();
    bool IsOnLocalTeam();
    bool __n8b995c88f7907b4ef0b39d6e();
    bool IsOwnedByLocalPlayer();
    bool SkipsShields();
    bool __n9bea847788131185a4183c9c();
    bool IsActive();
    bool __n40a9190bf12b72eadee5f11f();
    bool CanFire();
    bool reload();
    bool IsReloading();
    float GetDispersionMultiplier();
    float GetTargetOffsetMultiplier();
}
