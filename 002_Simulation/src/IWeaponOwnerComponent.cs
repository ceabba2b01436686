internal interface IWeaponOwnerComponent
{
    int GetOwnerId();
    int GetTeam();
    bool IsActive();
    bool UsesSecondaryTag();
}
