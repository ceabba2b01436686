internal interface AudioView
{
    int ownerId { get; }
    int ownerTeam { get; }
    int shooterId { get; }
    bool isLocal { get; }
    bool skipShields { get; }
    bool effectsEnabled { get; }

    int GetOwnerId() { return ownerId; }
    int playerID { get; }
    int __n271c675347e872f04ed1e144() { return ownerId; }
    bool GetFiringPlayerId() { return isLocal; }
    int GetWeaponId() { return shooterId; }
    int GetTeam() { return ownerTeam; }
    int __n6ea50a8090aff2708f4d059d() { return ownerTeam; }
    int GetIgnoredLayer() { return ownerTeam; }
    int __n7e30c543d2c204051380d29a() { return ownerTeam; }
    bool IsLocallyOwned() { return isLocal; }
    bool IsOnSecondaryTeam() { return isLocal; }
    bool IsPredicted() { return isLocal; }
    bool __nd6f3b3ba886f9a60ba9ab0fd() { return isLocal; }
    bool __n8b995c88f7907b4ef0b39d6e() { return isLocal; }
    bool __n89a90f37b6e967ef26a58ee2() { return isLocal; }
    bool SkipsShields() { return skipShields; }
    bool __n9bea847788131185a4183c9c() { return skipShields; }
    bool IsActive() { return effectsEnabled; }
    bool __n40a9190bf12b72eadee5f11f() { return effectsEnabled; }
    bool CanFire() { return effectsEnabled; }
    bool reload() { return !effectsEnabled; }
    bool IsReloading();
    float GetDispersionMultiplier() { return 1f; }
    float GetTargetOffsetMultiplier() { return 1f; }
}
