/// <summary>
/// Exposes a CameraShake with its duration, intensity and active flag.
/// </summary>
internal interface Sensors
{
    CameraShake GetCameraShake();
    float GetShakeDuration();
    float GetShakeIntensity();
    bool IsShakeActive();

    CameraShake CameraShake { get; }
    float ShakeStrength { get; }
    float ShakeDuration { get; }
}
