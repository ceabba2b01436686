using System.Collections.Generic;
using Simulation;
using UnityEngine;

internal sealed class WheelPhysicsController
{
    private readonly Rigidbody _body;
    private readonly List<WheelColliderData> _wheels = new List<WheelColliderData>();

    public WheelPhysicsController(Rigidbody body)
    {
        _body = body;
    }

    public void yuu(WheelColliderData[] wheels)
    {
        for (int i = 0; i < wheels.Length; i++)
        {
            if (!_wheels.Contains(wheels[i]))
            {
                _wheels.Add(wheels[i]);
            }
        }
    }

    public int yuv(WheelColliderData[] wheels)
    {
        for (int i = 0; i < wheels.Length; i++)
        {
            _wheels.Remove(wheels[i]);
        }
        return _wheels.Count;
    }

    public void PhysicsTick(float time)
    {
        if (_body == null)
        {
            return;
        }
        for (int i = 0; i < _wheels.Count; i++)
        {
            WheelColliderData wheel = _wheels[i];
            WheelCollider wheelCollider = wheel.wheelCollider;
            WheelHit hit;
            if (wheelCollider == null || wheel.suspensionDistance <= 0f || !wheelCollider.GetGroundHit(out hit))
            {
                continue;
            }
            Vector3 wheelCentre = wheel.wheelColliderTransform.position;
            float distance = Vector3.Distance(wheelCentre, hit.point) - wheel.radius;
            float compression = Mathf.Clamp01(1f - distance / wheel.suspensionDistance);
            JointSpring spring = wheelCollider.suspensionSpring;
            float speedAlongNormal = Vector3.Dot(_body.velocity, hit.normal);
            float force = spring.spring * compression * wheel.suspensionDistance - spring.damper * speedAlongNormal;
            if (force > 0f)
            {
                _body.AddForceAtPosition(hit.normal * force, hit.point);
            }
        }
    }
}
