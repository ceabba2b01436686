using System;
using UnityEngine;

[Serializable]
internal sealed class WheelFriction
{
    public float forwardExtremumSlip = 0.4f;
    public float forwardExtremumValue = 1f;
    public float forwardAsymptoteSlip = 0.8f;
    public float forwardAsymptoteValue = 0.5f;
    public float sidewaysExtremumSlip = 0.2f;
    public float sidewaysExtremumValue = 1f;
    public float sidewaysAsymptoteSlip = 0.5f;
    public float sidewaysAsymptoteValue = 0.75f;
    public float lowSpeedStiffness = 1f;
    public float highSpeedStiffness = 1f;

    public WheelFrictionCurve arux(float surfaceFriction, float speedRatio)
    {
        return Curve(forwardExtremumSlip, forwardExtremumValue, forwardAsymptoteSlip, forwardAsymptoteValue, surfaceFriction, speedRatio);
    }

    public WheelFrictionCurve aruy(float surfaceFriction, float speedRatio)
    {
        return Curve(sidewaysExtremumSlip, sidewaysExtremumValue, sidewaysAsymptoteSlip, sidewaysAsymptoteValue, surfaceFriction, speedRatio);
    }

    WheelFrictionCurve Curve(float extremumSlip, float extremumValue, float asymptoteSlip, float asymptoteValue, float surfaceFriction, float speedRatio)
    {
        WheelFrictionCurve curve = new WheelFrictionCurve();
        curve.extremumSlip = extremumSlip;
        curve.extremumValue = extremumValue;
        curve.asymptoteSlip = asymptoteSlip;
        curve.asymptoteValue = asymptoteValue;
        curve.stiffness = surfaceFriction * Mathf.Lerp(lowSpeedStiffness, highSpeedStiffness, Mathf.Clamp01(speedRatio));
        return curve;
    }
}
