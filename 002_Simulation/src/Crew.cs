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

    Dispatcher<Crew, HitInfo> GetPlayerHitObservable() { return GetHitEnemy(); }
    Dispatcher<Crew, HitInfo> PlayerHitEffect() { return GetHitEnemy(); }
    Dispatcher<Crew, HitInfo> PlayerGhostHitEffect() { return GetHitEnemy(); }
    Dispatcher<Crew, HitInfo> GetPlayerHitEvent() { return GetHitEnemy(); }
    Dispatcher<Crew, HitInfo> GetHitEvent() { return GetHitEnemy(); }
    Dispatcher<Crew, HitInfo> GetHitDispatcher() { return GetHitEnemy(); }
    Dispatcher<Crew, HitInfo> GetBotHitEvent() { return GetHitEnemy(); }
    Dispatcher<Crew, HitInfo> GetTurretHitEvent() { return GetHitEnemy(); }
    Dispatcher<Crew, HitInfo> GetCubeDamagedDispatcher() { return GetHitEnemy(); }
    Dispatcher<Crew, HitInfo> GetCubeDestroyedDispatcher() { return GetHitEnemy(); }
    Dispatcher<Crew, HitInfo> GetImpactHitObservable() { return GetHitEnemy(); }
    Dispatcher<Crew, HitInfo> __n4736a012be60efb15c5563ae() { return GetHitEnemy(); }
    Dispatcher<Crew, HitInfo> __nd5f986b1df91907ac8dcbeb1() { return GetHitEnemy(); }
    Dispatcher<Crew, HitInfo> HitDispatcher { get { return GetHitEnemy(); } }
    Dispatcher<Crew, HitInfo> onPlayerHit { get { return GetHitEnemy(); } }
    Dispatcher<Crew, HitInfo> onMachineHit { get { return GetHitEnemy(); } }
    Dispatcher<Crew, HitInfo> onCubeHit { get { return GetHitEnemy(); } }

    Dispatcher<Crew, HitInfo> GetFriendlyHitObservable() { return GetHitAlly(); }
    Dispatcher<Crew, HitInfo> AllyHitEffect() { return GetHitAlly(); }
    Dispatcher<Crew, HitInfo> GetTeamHitEvent() { return GetHitAlly(); }
    Dispatcher<Crew, HitInfo> onFriendlyHit { get { return GetHitAlly(); } }

    Dispatcher<Crew, HitInfo> __n55f233598dcceefd14f4be61() { return GetHitEnemySplash(); }

    Dispatcher<Crew, HitInfo> GetShieldHitObservable() { return GetHitShield(); }
    Dispatcher<Crew, HitInfo> ShieldHitEffect() { return GetHitShield(); }
    Dispatcher<Crew, HitInfo> GetShieldHitDispatcher() { return GetHitShield(); }
    Dispatcher<Crew, HitInfo> __n65e9cca3d5e2a1e27b18b664() { return GetHitShield(); }
    Dispatcher<Crew, HitInfo> onShieldHit { get { return GetHitShield(); } }

    Dispatcher<Crew, HitInfo> GetSelfHitEvent() { return GetHitSelf(); }

    Dispatcher<Crew, HitInfo> GetEnvironmentHitObservable() { return GetHitEnvironment(); }
    Dispatcher<Crew, HitInfo> EnvironmentHitEffect() { return GetHitEnvironment(); }
    Dispatcher<Crew, HitInfo> GetMissDispatcher() { return GetHitEnvironment(); }
    Dispatcher<Crew, HitInfo> GetGroundedHitObservable() { return GetHitEnvironment(); }
    Dispatcher<Crew, HitInfo> __n2eb80ea9811e4320f00e5176() { return GetHitEnvironment(); }
    Dispatcher<Crew, HitInfo> onMiss { get { return GetHitEnvironment(); } }

    Dispatcher<Crew, HitInfo> GetBaseHitDispatcher() { return GetHitProtonium(); }
    Dispatcher<Crew, HitInfo> GetBasePillarHitEvent() { return GetHitProtonium(); }
    Dispatcher<Crew, HitInfo> GetStructureHitObservable() { return GetHitProtonium(); }
    Dispatcher<Crew, HitInfo> StructureHitEffect() { return GetHitProtonium(); }
    Dispatcher<Crew, HitInfo> __n2072e969959b9fd5cdf8b640() { return GetHitProtonium(); }
    Dispatcher<Crew, HitInfo> ObjectiveHitDispatcher { get { return GetHitProtonium(); } }
    Dispatcher<Crew, HitInfo> onBaseHit { get { return GetHitProtonium(); } }

    Dispatcher<Crew, HitInfo> GetFusionShieldHitDispatcher() { return GetHitFusionShield(); }
    Dispatcher<Crew, HitInfo> GetFusionShieldHitEvent() { return GetHitFusionShield(); }

    Dispatcher<Crew, HitInfo> GetExplode() { return GetHitSecondaryImpact(); }
    Dispatcher<Crew, HitInfo> __nbb50baa55847446fee849c12() { return GetHitSecondaryImpact(); }
    Dispatcher<Crew, HitInfo> __nee14af92905a3c591083382e() { return GetHitSecondaryImpact(); }
}
