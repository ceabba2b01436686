using UnityEngine;

internal interface HealerComponent
{
    void InitHealer();
    bool IsActive();
    Vector3 GetPosition();
    ShieldShape GetCylinder();
    ShieldShape[] GetSpheres();
}
