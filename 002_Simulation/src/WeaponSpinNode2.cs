/*
 * Groups the spin event, spin audio, health and spin target components under one entity id.
 */
using Simulation.Hardware.Weapons;
using Svelto.ECS;

internal sealed class WeaponSpinNode2 : NodeWithID
{
    public IWeaponSpinEventComponent SpinEventComponent;
    public IWeaponSpinAudioComponent SpinAudioComponent;
    public HealthComponent SpinStateComponent;
    public SpinTargetComponent2 SpinTargetComponent;
}
