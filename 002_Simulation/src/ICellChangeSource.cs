using Svelto.ECS.Legacy;

internal interface ICellChangeSource
{
    Dispatcher<HitEventSource, int> GetCellChanged();

    Dispatcher<HitEventSource, int> __n9115d017272d5bf68c5d72c8() { return GetCellChanged(); }
}
