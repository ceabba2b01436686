/*
 * An entity node bundling fourteen component references for one player. Read each field by its
 * type rather than its name; for example, Identity holds a HealthComponent.
 */
using Svelto.ECS;

internal sealed class PlayerSetupNode : NodeWithID
{
	public HealthComponent Identity;

	public ActorInput Movement;

	public LifetimeComponent Weapons;

	public ShieldData Shield;

	public EffectsComponent Health;

	public ProjectileMotion Targeting;

	public DamageStats Inventory;

	public AudioView Stats;

	public LaunchTimer Physics;

	public AudioComponent4 Input;

	public AmmoComponent Ammo;

	public AnimationData Animation;

	public NetworkData Network;

	public Crew View;
}
