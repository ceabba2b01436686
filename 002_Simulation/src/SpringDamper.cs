/*
 * Damps a vector toward a target within speed and acceleration limits, and computes a spring force
 * toward an anchor. Both use one damping factor derived from the settle time and time step.
 * SmoothDamp calls the settled listeners when the target is near zero and the change per step is
 * small.
 */
using System;
using System.Runtime.CompilerServices;
using UnityEngine;

internal sealed class SpringDamper
{
    float _dampingFactor;
    float _maxSpeed;
    Vector3 _anchor;
    float _maxAcceleration;
    /// <summary>
    /// The delegate starts as an empty lambda, so invoking it never needs a null check.
    /// </summary>
    Action _onSettled = () => { };

    public SpringDamper(float maxSpeed, float settleTime, float timeStep)
    {
        _maxSpeed = maxSpeed;
        // For timeStep 0.1 and settleTime 1, 0.01^0.1 is about 0.631, which gives (1 - 0.631) /
        // 0.1 ≈ 3.69. With maxSpeed 10, the acceleration limit is then about 36.9.
        _dampingFactor = (1f - Mathf.Pow(0.01f, timeStep / settleTime)) / timeStep;
        _maxAcceleration = _maxSpeed * _dampingFactor;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void AddSettledListener(Action listener)
    {
        _onSettled += listener;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void RemoveSettledListener(Action listener)
    {
        _onSettled -= listener;
    }

    public float GetDampingFactor()
    {
        return _dampingFactor;
    }

    public void SetMaxSpeed(float maxSpeed)
    {
        _maxSpeed = maxSpeed;
        _maxAcceleration = _maxSpeed * _dampingFactor;
    }

    public float GetMaxSpeed()
    {
        return _maxSpeed;
    }

    public void SetAnchor(Vector3 anchor)
    {
        _anchor = anchor;
    }

    public Vector3 SmoothDamp(Vector3 current, Vector3 target, float deltaTime)
    {
        if (current.sqrMagnitude > target.sqrMagnitude)
        {
            if (current.sqrMagnitude > _maxSpeed * _maxSpeed)
            {
                current.Normalize();
                current *= _maxSpeed;
            }

            // The new offset from target is the old offset times dampingFactor times deltaTime;
            // with 3.69 and 0.1 it shrinks to about 37%.
            Vector3 correction = (target - current) * -_dampingFactor;
            current = target + correction * deltaTime;
        }
        else
        {
            Vector3 rate = (current - target) / deltaTime;
            // When current is not longer than target, it stays unchanged unless its rate of change
            // exceeds the acceleration limit.
            if (rate.sqrMagnitude > _maxAcceleration * _maxAcceleration)
            {
                rate.Normalize();
                rate *= _maxAcceleration;
                current = target + rate * deltaTime;
            }
        }

        float restThreshold = _maxSpeed * 0.01f;
        if (target.sqrMagnitude < restThreshold * restThreshold)
        {
            // The listeners fire on every call that passes this test, not just once.
            if ((current - target).sqrMagnitude / (deltaTime * deltaTime) < 0.031091202f)
            {
                _onSettled();
            }
        }

        return current;
    }

    public Vector3 ComputeForce(Vector3 position)
    {
        Vector3 offset = position - _anchor;
        return offset * -_dampingFactor;
    }
}
