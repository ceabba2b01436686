using Svelto.ECS.Legacy;

internal interface ActorStats
{
    float GetFireRate();
    void SetFireRate(float value);
    float[] GetFireTimings();
    void SetFireTimings(float[] value);
    Dispatcher<ActorStats, ItemDescriptor> GetFireTimingsLoaded();

    float GetCooldown() { return GetFireRate(); }
    void SetCooldownBetweenShots(float value) { SetFireRate(value); }
    void __n58966844209bf7ba2be91bb2(float value) { SetFireRate(value); }
    float[] GetStackMultipliers() { return GetFireTimings(); }
    void SetGroupFireScales(float[] value) { SetFireTimings(value); }
    void __n39b130f063106f098e2f8c52(float[] value) { SetFireTimings(value); }
    Dispatcher<ActorStats, ItemDescriptor> GetStatsObservable() { return GetFireTimingsLoaded(); }
    Dispatcher<ActorStats, ItemDescriptor> ItemDescriptorObservable() { return GetFireTimingsLoaded(); }
    Dispatcher<ActorStats, ItemDescriptor> __n60ef1222fa94cf1799595450() { return GetFireTimingsLoaded(); }
}
