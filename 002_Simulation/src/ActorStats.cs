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
    float[] GetStackMultipliers() { return GetFireTimings(); }
    void SetGroupFireScales(float[] value) { SetFireTimings(value); }
    Dispatcher<ActorStats, ItemDescriptor> GetStatsObservable() { return GetFireTimingsLoaded(); }
    Dispatcher<ActorStats, ItemDescriptor> ItemDescriptorObservable() { return GetFireTimingsLoaded(); }
}
