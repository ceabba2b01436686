using UnityEngine;

public class WeaponRaycast : MonoBehaviour
{
    public Vector3 aimPoint;
    public Vector3 targetPoint;

    float _maxRange = 1000f;

    public void SetMaxRange(float maxRange)
    {
        _maxRange = maxRange;
    }

    void Update()
    {
        Transform origin = transform;
        RaycastHit hit;
        if (Physics.Raycast(origin.position, origin.forward, out hit, _maxRange))
        {
            aimPoint = hit.point;
            targetPoint = hit.point;
        }
        else
        {
            aimPoint = origin.position + origin.forward * _maxRange;
        }
    }
}
