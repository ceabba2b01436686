/// <summary>
/// Bundles eighteen component references, from identity and inventory to targeting, collision,
/// sound and cooldowns, under one node with an ID so engines can reach an actor's data together;
/// the constructor only calls the base and assigns none of the fields.
/// </summary>
internal sealed class ActorNode2 : Svelto.ECS.NodeWithID
{
	public IdentityComponent Identity;
	public HealthComponent Movement;
	public SettingsComponent Vitals;
	public InventoryComponent Inventory;
	public SkillsComponent Skills;
	public StatsComponent Stats;
	public AppearanceComponent Appearance;
	public OwnershipComponent Ownership;
	public AnimationComponent Animation;
	public HealthStateComponent Health;
	public ActorData Data;
	public TargetingComponent Targeting;
	public CollisionComponent Collision;
	public SoundComponent Sound;
	public VisibilityComponent Visibility;
	public FaceChangeEvent Effects;
	public CombatEntity Tags;
	public CooldownComponent Cooldowns;

	public ActorNode2() : base()
	{ }
}
