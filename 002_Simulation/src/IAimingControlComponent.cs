internal interface IAimingControlComponent
{
    bool IsAimingDisabled();
}
