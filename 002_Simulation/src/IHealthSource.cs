using Svelto.ECS.Legacy;

internal interface IHealthSource
{
    bool GetIsReadyToFire() { return IsPowerOn(); }
    bool IsPowerOn() { return GetPowerOn(); }
    bool GetPowerOn() { return GetIsReadyToFire(); }
    void SetIsReadyToFire(bool value) { SetPowerOn(value); }
    void SetPowerOn(bool value) { SetIsReadyToFire(value); }

    float GetReadyDelay() { return GetPowerLevel(); }
    float GetPowerLevel() { return GetReadyDelay(); }
    void SetReadyDelay(float value) { SetPowerLevel(value); }
    void SetPowerLevel(float value) { SetReadyDelay(value); }

    Dispatcher<IHealthSource, int> GetShotIsReadyToFire() { return PowerChanged(); }
    Dispatcher<IHealthSource, int> PowerChanged() { return GetShotIsReadyToFire(); }
    Dispatcher<IHealthSource, int> GetShotIsGoingToBeFired() { return PowerStateChanged(); }
    Dispatcher<IHealthSource, int> PowerStateChanged() { return GetShotIsGoingToBeFired(); }
}
