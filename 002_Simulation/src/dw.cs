internal interface dw
{
    void fhl(int machineId);
}
