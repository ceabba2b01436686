/*
 * Entity node exposing seven component references for one weapon entity; two fields share the
 * AmmoComponent type under different names.
 */
using Simulation;
using Simulation.Hardware.Weapons;
using Svelto.ECS;

internal sealed class WeaponNode4 : Svelto.ECS.NodeWithID
{
    public HealthComponent ViewTransform;
    public AmmoComponent PrimaryDamage;
    public AmmoDataComponent AmmoData;
    public ProjectileMotion TargetData;
    public AmmoComponent SecondaryDamage;
    public LaunchTimer StatusData;
    public Crew ProgressData;
}
