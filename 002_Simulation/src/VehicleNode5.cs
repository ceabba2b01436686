/*
 * Entity node carrying an ID plus twelve public component references, with no behaviour of its
 * own.
 */
using Network;

internal sealed class VehicleNode5 : Svelto.ECS.NodeWithID
{
  public HealthComponent Health;
  public AudioView Weapon;
  public ActorInput Team;
  public ProjectileMotion Ai;
  public DamageStats Input;
  public LaunchTimer Renderer;
  public AudioComponent4 Audio;
  public AmmoComponent Ammo;
  public TargetingComponent Targeting;
  public EffectsComponent Effects;
  public Crew Membership;
  public LifetimeComponent Lifetime;
}
