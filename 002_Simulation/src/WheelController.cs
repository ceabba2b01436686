using UnityEngine;

/**
 *<summary> Contains steer and power data about a wheel </summary>
 **/
internal sealed class WheelController
{
    public float steerAngle;
    public bool isPowered;
    public WheelCollider wheelCollider;

    public bool HasSteer()
    {
        return !(steerAngle == 0f);
    }

    /**
     *<summary> Updates angle value, and the wheel collider if there is one</summary>
     *<param name="angle"> Angle of a wheel </param>
     **/
    public void SetSteer(float angle)
    {
        steerAngle = angle;
        if (wheelCollider != null)
        {
            wheelCollider.steerAngle = steerAngle;
        }
    }

    /**
     *<summary> Updates friction values</summary>
     *<param name="forward"> A wheel forward friction </param>
     *<param name="sideways"> A wheel sideways friction </param>
     **/
    public void SetFriction(WheelFrictionCurve forward, WheelFrictionCurve sideways)
    {
        if (wheelCollider != null)
        {
            wheelCollider.forwardFriction = forward;
            wheelCollider.sidewaysFriction = sideways;
        }
    }

    /**
     *<summary> Apply motor torque to a wheel </summary>
     *<param name="torque"> Torque </param>
     **/
    public void SetTorque(float torque)
    {
        if (wheelCollider != null)
        {
            wheelCollider.motorTorque = torque;
        }
    }
}
