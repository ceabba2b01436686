using Svelto.ECS.Legacy;

internal interface SpinSettings
{
    Dispatcher<SpinSettings, int> GetObservable();
}
