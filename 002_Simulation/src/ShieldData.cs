using Svelto.ECS.Legacy;

internal interface ShieldData
{
    HitPoint[] GetHitPoints();
    void SetHits(HitPoint[] hits);
    void SetHitCount(int count);
    int __n889d1f799d746fa0c67c14a9();
    Dispatcher<ShieldData, int> HitsChanged();
}
