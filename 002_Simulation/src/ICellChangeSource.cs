using Svelto.ECS.Legacy;

internal interface ICellChangeSource
{
    Dispatcher<HitEventSource, int> GetCellChanged();
}
