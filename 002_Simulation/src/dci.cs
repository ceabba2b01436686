using UnityEngine;

internal interface dci
{
    Vector3 GetLastPosition();
    void SetPreviousPosition(Vector3 position);
    Vector3 GetLinearVelocity();
    void __ne4c160affe67d7e249f906a1(Vector3 velocity);
    Vector3 __n638b53dd039efbbc09f4fb9f();
    void SetLastRotation(Vector3 rotation);
    Vector3 __n9f8a11b28140cc7956fbecc2();
    void SetAngularVelocity(Vector3 angularVelocity);
}
