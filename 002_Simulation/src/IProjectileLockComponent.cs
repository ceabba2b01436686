internal interface IProjectileLockComponent
{
    int GetTargetPlayerId();
    int __n611c9cca75c8745016ea7e71();
    Byte3 GetRelativeLockPosition();
    bool GetIsTargetLocked();
    void SetIsTargetLocked(bool isLocked);
}
