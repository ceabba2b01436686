/*
 * Four dispatchers for change, enable, disable and reset, each passing the sender and an Int32.
 */
using System;
using Svelto.ECS.Legacy;

internal interface ImpactEvent
{
    Dispatcher<ImpactEvent, Int32> GetOnChanged();

    Dispatcher<ImpactEvent, Int32> GetOnEnabled();

    Dispatcher<ImpactEvent, Int32> GetOnDisabled();

    Dispatcher<ImpactEvent, Int32> GetOnReset();

    Dispatcher<ImpactEvent, Int32> GetRecoilEvent();

    Dispatcher<ImpactEvent, Int32> GetShakeEvent();

    Dispatcher<ImpactEvent, Int32> GetEffectEvent();

    Dispatcher<ImpactEvent, Int32> GetSoundEvent();

    Dispatcher<ImpactEvent, Int32> onShieldHit { get; }

    Dispatcher<ImpactEvent, Int32> onShieldEffect { get; }

    Dispatcher<ImpactEvent, Int32> GetShotFiredObservable();

    Dispatcher<ImpactEvent, Int32> GetRecoilObservable();

    Dispatcher<ImpactEvent, Int32> GetMuzzleFlashObservable();

    Dispatcher<ImpactEvent, Int32> GetSoundObservable();

    Dispatcher<ImpactEvent, Int32> GetImpactParticleEvent();

    Dispatcher<ImpactEvent, Int32> GetImpactGroundEvent();

    Dispatcher<ImpactEvent, Int32> GetImpactWaterEvent();

    Dispatcher<ImpactEvent, Int32> GetImpactLightEvent();
}
