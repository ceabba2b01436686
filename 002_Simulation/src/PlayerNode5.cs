/// <summary>
/// Node with an ID grouping fourteen component references, from health and input to ammo, network
/// and crew, for engines to read together.
/// </summary>
internal class PlayerNode5 : Svelto.ECS.NodeWithID
{
	public HealthComponent HealthData;
	public ActorInput Input;
	public LifetimeComponent Skills;
	public ShieldData Stats;
	public EffectsComponent Appearance;
	public ProjectileMotion Ownership;
	public DamageStats Damage;
	public AudioView Health;
	public LaunchTimer Equipment;
	public AudioComponent4 Targeting;
	public AmmoComponent Collision;
	public AnimationData Sound;
	public NetworkData Network;
	public Crew Effects;
}
