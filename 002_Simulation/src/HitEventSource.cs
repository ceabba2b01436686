using Svelto.ECS.Legacy;
using UnityEngine;

internal interface HitEventSource
{
    Vector3 hitPosition { get; }
    Vector3 hitDirection { get; }

    Vector3 GetHitPoint();
    Vector3 GetDirection();
    Vector3 GetMuzzlePosition();
    void SetItemType(ItemCategory itemType);
    Dispatcher<HitEventSource, int> GetHitDispatcher();
    Dispatcher<HitEventSource, int> GetFireObserver();

    Dispatcher<HitEventSource, int> onHit { get; }
    Dispatcher<HitEventSource, int> hitReceived { get; }
}
