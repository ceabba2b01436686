using UnityEngine;

internal interface TurretAimState
{
    Quaternion GetBaseRotation();
    void SetBaseRotation(Quaternion rotation);
    Quaternion GetBaseElevationRotation();
    void SetBaseElevationRotation(Quaternion rotation);
    float GetCurrentAzimuth();
    void SetCurrentAzimuth(float azimuth);
    float GetCurrentElevation();
    void SetCurrentElevation(float elevation);
    float GetTargetAzimuth();
    void SetTargetAzimuth(float azimuth);
    float GetTargetElevation();
    void SetTargetElevation(float elevation);
    bool GetIsRotationChanging();
    void SetIsRotationChanging(bool changing);
    void SetCurrentTheoreticalSpeed(float speed);
    void SetIsStuckAtLimit(bool stuck);
    void SetRotationSpeedLimited(bool limited);
    void SetItemType(ItemCategory itemType);
    void SetItemSize(ItemSize itemSize);
    Vector3 GetLastKnownTargetPos();
    bool IsRotationAvoidingCollision();
    Vector3 GetAvoidingTargetPos();
    void SetLastKnownTargetPos(Vector3 position);
}
