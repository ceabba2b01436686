using UnityEngine;

internal interface TeleportCamera
{
    Vector3 GetPosition();
    void SetFollowing(bool following);
    bool IsMoving();
    void SetMoving(bool moving);
    void SetMoveTime(float moveTime);
    void SetTarget(Vector3 target);
}
