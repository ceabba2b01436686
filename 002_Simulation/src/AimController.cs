internal interface AimController
{
    void ClearAim(int machineId);
}
