using Svelto.ECS.Legacy;

internal interface Crew
{
    Dispatcher<Crew, HitInfo> GetHitEnemy();
    Dispatcher<Crew, HitInfo> GetHitAlly();
    Dispatcher<Crew, HitInfo> GetHitEnemySplash();
    Dispatcher<Crew, HitInfo> GetHitShield();
    Dispatcher<Crew, HitInfo> GetHitSelf();
    Dispatcher<Crew, HitInfo> GetHitEnvironment();
    Dispatcher<Crew, HitInfo> GetHitProtonium();
    Dispatcher<Crew, HitInfo> GetHitFusionShield();
    Dispatcher<Crew, HitInfo> GetHitSecondaryImpact();
    Dispatcher<Crew, HitInfo> GetCubeDestroyedDispatcher();
    Dispatcher<Crew, HitInfo> GetMissDispatcher();
    Dispatcher<Crew, HitInfo> __nbb50baa55847446fee849c12();
    Dispatcher<Crew, HitInfo> onPlayerHit { get; }
    Dispatcher<Crew, HitInfo> onCubeHit { get; }
    Dispatcher<Crew, HitInfo> onMachineHit { get; }
}
