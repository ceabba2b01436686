using Svelto.ECS;

internal sealed class ProjectileNode : NodeWithID
{
    public Crew ios;
    public IProjectileLockComponent iot;
    public AmmoComponent ioq;
    public ProjectileVelocity ior;
    public LaunchTimer ioo;
    public HealthComponent iok;
    public AudioView ion;
    public ProjectileMotion iol;
    public AudioComponent4 iop;
    public TargetingComponent iow;
    public ActorInput iov;
    public DamageStats iom;
}
