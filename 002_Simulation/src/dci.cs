using UnityEngine;

internal interface dci
{
    Vector3 GetLastPosition();
    void SetPreviousPosition(Vector3 position);
    Vector3 GetLinearVelocity();
    void SetLinearVelocity(Vector3 velocity);
    Vector3 GetLastRotation();
    void SetLastRotation(Vector3 rotation);
    Vector3 GetAngularVelocity();
    void SetAngularVelocity(Vector3 angularVelocity);
}
