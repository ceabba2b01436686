using System;
using UnityEngine;

internal sealed class CubeWheel : MonoBehaviour
{
    [Serializable]
    public sealed class DiminishingReturns
    {
        public float perExtraWheel = 1f;

        public float aoaq(int wheelCount)
        {
            return 1f + Mathf.Max(0, wheelCount - 1) * perExtraWheel;
        }
    }

    public WheelCollider wheelCollider;
    public CubeInput cubeInput;
    public WheelFriction friction = new WheelFriction();
    public DiminishingReturns diminishingReturns = new DiminishingReturns();
    public bool steerable;
    public float maxSteeringAngle = 30f;
    public float maxTorque;
    public float maxRPM;
    public float maxRPMHeavy;
    public float currentMaxSpeed;
    public float acceleration;
    public float aveDragBeyondMaxSpeed;
    public float freeWheelBrakeTorque;
    public float stoppingBrakeTorque;
    public float wheelMass;
    public float massMaxSpeed;
    public float invMassRange;
    public float maxMassPerWheeel;
    public float springPerMass;
    public float suspensionDamperRatio = 0.1f;

    public float massPerWheel;
    public bool isActive = true;
    public bool isRemotePlayer;

    float _suspensionSpring;

    public Transform T
    {
        get { return transform; }
    }

    public float rpm
    {
        get { return wheelCollider != null ? wheelCollider.rpm : 0f; }
    }

    public float steerAngle
    {
        get { return wheelCollider != null ? wheelCollider.steerAngle : 0f; }
        set
        {
            if (wheelCollider != null)
                wheelCollider.steerAngle = value;
        }
    }

    public float suspensionSpring
    {
        get { return _suspensionSpring; }
        set { _suspensionSpring = value; }
    }

    public bool ConfigureVehicleSubsteps(float speedThreshold, int stepsBelowThreshold, int stepsAboveThreshold)
    {
        return wheelCollider != null;
    }

    public bool GetGroundHit(ref WheelHit hit)
    {
        return wheelCollider != null && wheelCollider.GetGroundHit(out hit);
    }

    public bool GetWheelOnGround()
    {
        return wheelCollider != null && wheelCollider.isGrounded;
    }

    public void SetFrictionCurves(WheelFrictionCurve forward, WheelFrictionCurve sideways)
    {
        if (wheelCollider == null)
            return;
        wheelCollider.forwardFriction = forward;
        wheelCollider.sidewaysFriction = sideways;
    }

    public void SetTorque(float motorTorque, float brakeTorque)
    {
        if (wheelCollider == null)
            return;
        wheelCollider.motorTorque = motorTorque;
        wheelCollider.brakeTorque = brakeTorque;
    }

    public void UpdateLoad()
    {
        if (wheelCollider == null)
            return;
        JointSpring spring = wheelCollider.suspensionSpring;
        spring.spring = _suspensionSpring;
        spring.damper = _suspensionSpring * suspensionDamperRatio;
        wheelCollider.suspensionSpring = spring;
    }
}
