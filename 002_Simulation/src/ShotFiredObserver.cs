/// <summary>
/// An observer of HitInfo values that the given projectile dispatcher publishes.
/// </summary>
internal sealed class ShotFiredObserver : Svelto.Observer.IntraNamespace.Observer<HitInfo>
{
    public ShotFiredObserver(ProjectileDispatcher dispatcher) : base(dispatcher)
    {
    }
}
