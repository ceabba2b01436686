/// <summary>
/// Exposes a CameraShake with its duration, intensity and active flag.
/// </summary>
internal interface Sensors
{
    CameraShake GetCameraShake();
    float GetShakeDuration();
    float GetShakeIntensity();
    bool IsShakeActive();

    CameraShake CameraShake { get { return GetCameraShake(); } }
    float ShakeStrength { get { return GetShakeIntensity(); } }
    float ShakeDuration { get { return GetShakeDuration(); } }
}
