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

    Vector3 GetStartPosition() { return GetTargetPosition(); }
    void SetStartPosition(Vector3 position) { SetTargetPosition(position); }
    Vector3 GetStartVelocity() { return GetVelocity(); }
    Vector3 launchPosition { get { return GetTargetPosition(); } set { SetTargetPosition(value); } }
    Vector3 launchVelocity { get { return GetVelocity(); } }
    float speed { get { return GetSpeed(); } }
    Vector3 GetLastOutputPointPosition() { return GetTargetPosition(); }
    Vector3 GetLastMovementDirection() { return GetTargetRotation(); }
    Vector3 GetLastImpactPointPosition() { return GetAimPoint(); }
}
