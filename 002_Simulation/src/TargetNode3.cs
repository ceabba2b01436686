using Svelto.ECS;

internal sealed class TargetNode3 : NodeWithID
{
    public ActorInput damageComponent;
    public AudioView enemyGunComponent;
    public ShieldData enemyFireComponent;
    public HealthComponent enemyGunPositionComponent;
    public DamageStats damageStatsComponent;
}
