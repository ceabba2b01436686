internal interface IMovementOwner
{
    bool IsOwnedByAi();
    bool IsOwnedByMe();
    int GetMachineId();
}
