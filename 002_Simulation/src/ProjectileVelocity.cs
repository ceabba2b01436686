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

    float __nec348be68cca44ebeee39ad1();

    float __n1d97ce1d0a41f6996d482cef();
}
