using Fabric;

using UnityEngine;

internal sealed class MachineMotorAudio : MonoBehaviour
{
    public string loopEvent;
    public string speedParameter;
    public float maxSpeed = 30f;

    Rigidbody _rigidbody;
    bool _playing;

    void Start()
    {
        _rigidbody = GetComponent<Rigidbody>();
        Play();
    }

    void OnEnable()
    {
        if (_rigidbody != null)
            Play();
    }

    void Update()
    {
        if (!_playing || _rigidbody == null || string.IsNullOrEmpty(speedParameter))
            return;

        float speed = maxSpeed > 0f ? Mathf.Clamp01(_rigidbody.velocity.magnitude / maxSpeed) : 0f;

        EventManager.Instance.SetParameter(loopEvent, speedParameter, speed, gameObject);
    }

    void OnDisable()
    {
        if (!_playing)
            return;

        EventManager.Instance.PostEvent(loopEvent, EventAction.StopSound, gameObject);
        _playing = false;
    }

    void Play()
    {
        if (_playing || string.IsNullOrEmpty(loopEvent))
            return;

        _playing = EventManager.Instance.PostEvent(loopEvent, EventAction.PlaySound, gameObject);
    }
}
