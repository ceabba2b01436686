internal interface ITurretOwnerComponent
{
    int GetMachineId();
    bool IsVisible();
}
