using Svelto.ECS.Legacy;

internal interface ShieldData
{
    HitPoint[] value { get; }

    HitPoint[] GetHitPoints();
    void SetHits(HitPoint[] hits);
    void SetHitCount(int count);
    int __n889d1f799d746fa0c67c14a9();
    Dispatcher<ShieldData, int> HitsChanged();
    Dispatcher<ShieldData, int> enemyFire { get { return HitsChanged(); } }
    Dispatcher<ShieldData, int> ShotFired() { return HitsChanged(); }

    void __n45e6a20febae5b695e6aab7c(HitPoint[] hits) { SetHits(hits); }
    void __n0bd9297881ee74ff033b5259(int count) { SetHitCount(count); }
    Dispatcher<ShieldData, int> __nf48e941cfca1a2cfd3235ffa() { return HitsChanged(); }
}
