/*
 * Stores forward, angular, vertical and lateral speeds as separate floats plus a Vector3 position,
 * each with its own getter and setter.
 */
using UnityEngine;

internal interface ProjectileVelocity
{
    float GetForwardSpeed();

    void SetForwardSpeed(float speed);

    Vector3 GetPosition();

    void SetPosition(Vector3 position);

    float GetAngularSpeed();
    
    void SetAngularSpeed(float speed);

    float GetVerticalSpeed();
    
    void SetVerticalSpeed(float speed);

    float GetLateralSpeed();

    void SetLateralSpeed(float speed);

    float GetLaunchTurnSpeed();

    float GetMaxTurnAcceleration();

    float GetSplashRadius();
}
