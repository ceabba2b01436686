using Svelto.Observer;

internal sealed class ProjectileDispatcher : Observable<HitInfo>
{
}
