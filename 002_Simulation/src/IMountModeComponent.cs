using Simulation.Hardware.Weapons;

internal interface IMountModeComponent
{
    MountMode GetMountMode();
}
