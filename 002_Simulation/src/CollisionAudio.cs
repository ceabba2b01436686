using Fabric;
using UnityEngine;

internal sealed class CollisionAudio : MonoBehaviour
{
    public string collisionAudioEvent;
    public string intensityParameter;
    public float minImpactSpeed = 2f;
    public float maxImpactSpeed = 20f;
    public float minInterval = 0.25f;

    private float _lastPlayTime = float.NegativeInfinity;

    private void OnCollisionEnter(Collision collision)
    {
        if (string.IsNullOrEmpty(collisionAudioEvent))
        {
            return;
        }
        float impactSpeed = collision.relativeVelocity.magnitude;
        if (impactSpeed < minImpactSpeed || Time.time - _lastPlayTime < minInterval)
        {
            return;
        }
        _lastPlayTime = Time.time;
        if (!string.IsNullOrEmpty(intensityParameter))
        {
            float intensity = Mathf.InverseLerp(minImpactSpeed, maxImpactSpeed, impactSpeed);
            EventManager.Instance.SetParameter(collisionAudioEvent, intensityParameter, intensity, gameObject);
        }
        EventManager.Instance.PostEvent(collisionAudioEvent, EventAction.PlaySound, null, gameObject);
    }
}
