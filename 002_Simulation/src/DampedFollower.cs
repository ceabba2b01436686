/*
 * Moves a value toward a tracked value each frame: Step derives a velocity from the gap, limits it
 * to a maximum speed and smooths it while limited, then returns the next value and keeps that
 * velocity for the next call. Reset zeroes the kept velocity and SetMaxSpeed replaces the limit.
 */
using System;
using UnityEngine;

internal sealed class DampedFollower
{
    float _speedCapMagnitude;
    float _distancePerSecond;
    float _deltaVelocity;

    public DampedFollower(float speedCapMagnitude, float distancePerSecond)
    {
        _speedCapMagnitude = speedCapMagnitude;
        _distancePerSecond = distancePerSecond;
    }

    public void SetMaxSpeed(float deltaSpeed)
    {
        _distancePerSecond = deltaSpeed;
    }

    public void Reset()
    {
        _deltaVelocity = 0;
    }

    public bool Step(float deltaTime, float observedValue, float trackedValue, out float startValue)
    {
        bool isConverging = false;
        float value = observedValue - trackedValue;

        float speed = Math.Min(1 / deltaTime, _speedCapMagnitude);

        float velocity = -value * speed;

        if (Math.Abs(velocity) > _distancePerSecond)
        {
            // Example: dt 0.02, cap 10, gap 2, limit 5 and last velocity 0 give -20, which is
            // clamped to -5 and then blended to -1.
            velocity = _distancePerSecond * Math.Abs(velocity) / velocity;
            float acceleration = -(_deltaVelocity - velocity) * speed;

            velocity = (acceleration) * deltaTime + _deltaVelocity;
        }
        else if (Math.Abs(velocity) < 0.25 * _distancePerSecond && Mathf.Abs(velocity - _deltaVelocity) / deltaTime < 0.18f)
        {
            isConverging = true;
        }

        startValue = observedValue + velocity * deltaTime;
        _deltaVelocity = velocity;

        return isConverging;
    }
}
