/*
 * Target position and rotation, velocity, speed and aim point, each with getter and setter;
 * rotation is a Vector3 rather than a Quaternion.
 */
using UnityEngine;

internal interface ProjectileMotion {
    Vector3 GetTargetPosition();
    void SetTargetPosition(Vector3 position);
    Vector3 GetTargetRotation();
    void SetTargetRotation(Vector3 rotation);
    Vector3 GetVelocity();
    void SetVelocity(Vector3 velocity);
    float GetSpeed();
    void SetSpeed(float speed);

     Vector3 GetAimPoint();

     void SetAimPoint(Vector3 aimPoint);

    Vector3 GetLastOutputPointPosition();
    Vector3 GetLastMovementDirection();
    Vector3 GetLastImpactPointPosition();
}
