using Svelto.ECS;

internal sealed class CharacterNode:NodeWithID
{
    public ActorInput input;
    public ConnectionData motor;
    public AttachmentData attachment;
    public ActorStats stats;
    public ActorStateComponent state;
    public DamageStats damage;
    public AimStats aim;
    public AudioComponent4 audio;
    public ProjectileStats projectile;

    public ActorInput weaponPrefab { get { return input; } }
    public AttachmentData resourceStatsComponent { get { return attachment; } }
    public ActorStats fireIntervalStateComponent { get { return stats; } }
    public ActorStateComponent smartRotationComponent { get { return state; } }
    public AimStats statDependentInaccuracy { get { return aim; } }
    public ProjectileStats projectileStatsComponent { get { return projectile; } }
    public AudioComponent4 maxRangeComponent { get { return audio; } }
    public DamageStats projectileDamageInflictorComponent { get { return damage; } }
}
