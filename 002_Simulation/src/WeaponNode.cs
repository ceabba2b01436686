/*
 * A node with an ID that bundles seven component references of one weapon entity for engines to
 * read.
 */
using Svelto.ECS;

internal sealed class WeaponNode : NodeWithID
{
    public WeaponHealth Health;
    public AmmoComponent Ammo;
    public LaunchTimer Aim;
    public HealthComponent Fire;
    public Crew Heat;
    public EffectsComponent Stats;
    public ProjectileMotion Target;
}
