using Svelto.ECS.Legacy;

internal interface ShieldData
{
    HitPoint[] GetHitPoints();
    void SetHits(HitPoint[] hits);
    void SetHitCount(int count);
    int GetMaxHits();
    Dispatcher<ShieldData, int> HitsChanged();
}
