/*
 * Collects references to an entity's components as public fields of one node class, which derives
 * from NodeWithID and adds no behaviour of its own.
 */
using Svelto.ECS;

internal class ComponentNode5 : NodeWithID
{
    /// <summary>
    /// Field names do not follow their types; for example team holds a HealthComponent and physics
    /// an IHealthSource, so look fields up by type.
    /// </summary>
    public Engine identity;
    public DriveData movement;
    public HealthComponent team;
    public IHealthSource physics;
    public PrefabSource combat;
    public TurretTransforms shield;
    public TurretAimState weapons;
    public IPrefabSource vehicle;
    public ConnectionData ammo;
    public ChunkState cooldown;
    public DamageStats audio;
    public ProjectileStats effects;
    public AudioComponent4 input;
    public CameraData camera;
    public Crew animation;
    public AttachmentData visibility;
    public NetworkData network;
    public StabilityComponent spawn;
    public ImpactEvent loot;
    public HitEventSource buffs;
    public ActorInput timers;
}
