using Svelto.ECS.Legacy;

internal interface TurretHitDispatchers
{
    Dispatcher<TurretHitDispatchers, int> onHitReceived { get; }
    Dispatcher<TurretHitDispatchers, int> onHitFlash { get; }
    Dispatcher<TurretHitDispatchers, int> onHitSound { get; }
    Dispatcher<TurretHitDispatchers, int> onHitEffect { get; }
}
