/*
 * Groups a weapon shell's particle component, position and health source for the engines that use
 * them.
 */
using Simulation.Hardware.Weapons;
using Svelto.ECS;

internal sealed class WeaponShellNode : NodeWithID
{
    public IWeaponShellParticlesComponent shellParticlesComponent;

    public ChunkState position;

    public IHealthSource healthSource;
}
