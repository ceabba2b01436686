using UnityEngine;

internal interface dci
{
    Vector3 __n5deff823c4a2fef8bf0659c2();
    void SetPreviousPosition(Vector3 position);
    Vector3 __n936bb8738dd8146b07d7c4c4();
    void __ne4c160affe67d7e249f906a1(Vector3 velocity);
    Vector3 __n638b53dd039efbbc09f4fb9f();
    void __n2b4f335735a8af13db2eb32e(Vector3 rotation);
    Vector3 __n9f8a11b28140cc7956fbecc2();
    void __n3b48bce1a8f21953cd95e7c7(Vector3 angularVelocity);
}
