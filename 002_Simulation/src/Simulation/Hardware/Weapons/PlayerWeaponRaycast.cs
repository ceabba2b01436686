namespace Simulation.Hardware.Weapons
{
    public sealed class PlayerWeaponRaycast : WeaponRaycast
    {
    }
}
