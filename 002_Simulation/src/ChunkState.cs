internal interface ChunkState
{
    bool isEnemy { get { return false; } }
    int machineId { get { return -1; } }
    bool ownedByAi { get { return false; } }
    int ownerId { get { return -1; } }
    int ownerTeam { get { return -1; } }
    bool weaponOwnedByMe { get { return false; } }
    bool isActive { get { return machineId >= 0; } }

    bool IsPlayer() { return !ownedByAi; }
    bool IsOnLocalTeam() { return ownerId >= 0; }

    int GetShotCount() { return 0; }
    int GetSlotIndex() { return 0; }
    int GetTargetId() { return -1; }
    int GetWeaponId() { return 0; }
    int GetWeaponSlot() { return 0; }
    bool GetSkipShields() { return false; }
    bool HasAlternateShield() { return false; }
    bool HasTeamFriendlyFire() { return false; }
    bool IsActive() { return false; }
    bool IsAlternate() { return false; }
    bool IsCharging() { return false; }
    bool IsDeployable() { return false; }
    bool IsFiring() { return false; }
    bool IsFirstPerson() { return false; }
    bool IsSelected() { return false; }
    bool ShouldShake() { return false; }
    bool UseAlternatePrefab() { return false; }
    bool UsesAlternateEffects() { return false; }
}
