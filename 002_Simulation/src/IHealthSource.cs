using Svelto.ECS.Legacy;

internal interface IHealthSource
{
    bool GetIsReadyToFire();
    void SetIsReadyToFire(bool value);

    float GetReadyDelay();
    void SetReadyDelay(float value);

    Dispatcher<IHealthSource, int> GetShotIsReadyToFire();
    Dispatcher<IHealthSource, int> GetShotIsGoingToBeFired();
    Dispatcher<IHealthSource, int> GetHealthChangedDispatcher();
    Dispatcher<IHealthSource, int> GetTargetSelectedDispatcher();
    Dispatcher<IHealthSource, int> notifiySpinningClients { get; }
    Dispatcher<IHealthSource, int> HealthEvents { get; }
    Dispatcher<IHealthSource, int> GetDamageObserver();
    Dispatcher<IHealthSource, int> GetMovementState();
    Dispatcher<IHealthSource, int> GetFireEvent();
    Dispatcher<IHealthSource, int> GetWeaponFiredDispatcher();
}
