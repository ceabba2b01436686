/*
 * Steers a velocity toward a goal velocity using a damping rate, a speed cap and an acceleration
 * cap, and computes a drag vector around an axis set with SetAxis. The constructor derives the
 * damping from dT and zeta, and both the constructor and SetMaxSpeed keep the acceleration cap
 * equal to max speed times damping. Steer raises the arrived listeners when the goal is near zero
 * and the new velocity ends close to it.
 */
using System;
using System.Runtime.CompilerServices;
using UnityEngine;

internal sealed class VelocityDamper
{
    float _damping;
    float _maxSpeed;
    float _maxAcceleration;

    Vector3 _axis;

    Action _goalReachedEvent = () => { };

    public VelocityDamper(float wV, float zeta, float dT)
    {
        this._maxSpeed = wV;
        // Worked example: with dT = 0.02 and zeta = 0.1, 0.01^0.2 ≈ 0.398. Then (1 - 0.398) / 0.02
        // ≈ 30.1, and multiplying by π/2 gives a damping of ≈ 47.3. With wV = 10, the acceleration
        // cap becomes ≈ 473.
        this._damping = (1.0f - Mathf.Pow(0.01f, dT / zeta)) / dT * Mathf.PI * 0.5f;
        this._maxAcceleration = this._maxSpeed * this._damping;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void AddArrivedListener(Action action)
    {
        _goalReachedEvent += action;
    }
    
    [MethodImpl(MethodImplOptions.Synchronized)]
    public void RemoveArrivedListener(Action action)
    {
        _goalReachedEvent -= action;
    }
    
    public float GetMaxSpeed()
    {
        return this._maxSpeed;
    }

    public void SetMaxSpeed(float b)
    {
        this._maxSpeed = b;
        this._maxAcceleration = this._maxSpeed * this._damping;
    }

    public void SetAxis(Vector3 goal)
    {
        this._axis = goal;
    }

    public Vector3 Steer(Vector3 current, Vector3 goal, float dT)
    {
        var current_sqrMagnitude = current.sqrMagnitude;
        var goal_sqrMagnitude = goal.sqrMagnitude;

        // Faster than the goal: current is first clamped to max speed, then the result is goal +
        // (current - goal) * damping * dT. Example: with damping 47.3 and dT 0.02, the gap is
        // scaled by 0.946.
        if (current_sqrMagnitude > goal_sqrMagnitude)
        {
            if (current_sqrMagnitude > this._maxSpeed * this._maxSpeed)
            {
                current.Normalize();
                current *= this._maxSpeed;
            }

            var vector = (goal - current) * -this._damping;
            current = vector * dT + goal;
        }
        else
        {
            // Not faster than the goal: the gap is turned into a rate per second. Only when that
            // rate exceeds the acceleration cap is current moved to goal plus the capped rate
            // times dT; otherwise current is returned unchanged.
            var currentToGoalAligned = (current - goal) / dT;

            if (currentToGoalAligned.sqrMagnitude > this._maxAcceleration * this._maxAcceleration)
            {
                currentToGoalAligned.Normalize();
                currentToGoalAligned *= this._maxAcceleration;
                current = goal + currentToGoalAligned * dT;
            }
        }

        //check for closeness 
        if (goal_sqrMagnitude < this._maxSpeed * 0.01f * this._maxSpeed * 0.01f)
        {
            // Applies only when the goal's magnitude is below 1% of max speed. The squared gap
            // divided by dT squared is then compared with a fixed threshold.
            var alfa = (current - goal).sqrMagnitude / (dT * dT);
            
            if (alfa < 0.031091202f)
            {
                _goalReachedEvent();
            }
        }

        return current;
    }

    public Vector3 ComputeDrag(Vector3 current, Vector3 goal)
    {
        // When current points against the axis, the cross product is normalized, or replaced by
        // goal if it is nearly zero. Otherwise it is used unnormalized. In every case the result
        // is scaled by -damping.
        var cross = Vector3.Cross(this._axis, current);
        
        if ((Vector3.Dot(this._axis, current)) < 0f)
        {
            if (cross.sqrMagnitude > 0.00030458646f)
            {
                cross.Normalize();
            }
            else
            {
                cross = goal;
            }
        }

        var retVal = (cross * -this._damping);

        return retVal;
    }
}
