using Svelto.ECS.Legacy;

internal interface SpinSettings
{
    float GetResetTime();
    float GetCooldownStep();
    float GetMaxMultiplier();
    Dispatcher<SpinSettings, int> GetObservable();
}
