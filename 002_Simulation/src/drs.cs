using Svelto.ECS;

internal interface drs
{
    DispatcherOnChange<bool> GetReady();
}
