using Svelto.ECS;

internal sealed class ProjectileNode2 : NodeWithID
{
    public AudioView weaponOwner;
    public Crew hitEventsComponent;
    public ActorInput itemDescriptorComponent;
    public HealthComponent transformComponent;
    public AmmoComponent ammoComponent;
    public ProjectileMotion motionComponent;
    public LaunchTimer launchTimerComponent;
    public AudioComponent4 rangeComponent;
    public DamageCurve damageCurveComponent;
    public DamageStats damageStatsComponent;
    public TargetingComponent spreadComponent;
    public Crew kgx;
}
