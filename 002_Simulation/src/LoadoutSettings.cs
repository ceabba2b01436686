using Svelto.ECS.Legacy;

internal interface LoadoutSettings
{
    Dispatcher<LoadoutData, int> LoadoutChanged();
}
