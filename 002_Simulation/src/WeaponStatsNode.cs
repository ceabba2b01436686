using Simulation.Hardware.Weapons;
using Svelto.ECS;

internal sealed class WeaponStatsNode : NodeWithID
{
    public ActorInput WeaponRecoveryComponent;
    public IWeaponSpinStatsComponent RecoveryTime;
}
