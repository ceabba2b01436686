internal interface IProjectileLockComponent
{
    int GetTargetPlayerId();
    int GetTargetMachineId();
    Byte3 GetRelativeLockPosition();
    bool GetIsTargetLocked();
    void SetIsTargetLocked(bool isLocked);
}
