using Svelto.ECS.Legacy;

internal interface ActorStats
{
    float GetFireRate();
    void SetFireRate(float value);
    float[] GetFireTimings();
    void SetFireTimings(float[] value);
    Dispatcher<ActorStats, ItemDescriptor> GetFireTimingsLoaded();
}
