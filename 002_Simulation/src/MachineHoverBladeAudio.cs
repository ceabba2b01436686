using Fabric;

using UnityEngine;

internal sealed class MachineHoverBladeAudio : MonoBehaviour
{
    public string loopEvent;
    public string liftParameter;
    public float maxVerticalSpeed = 10f;
    public float maxSpin = 10f;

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
        if (!_playing || _rigidbody == null || string.IsNullOrEmpty(liftParameter))
            return;

        float lift = maxVerticalSpeed > 0f ? Mathf.Abs(_rigidbody.velocity.y) / maxVerticalSpeed : 0f;
        float spin = maxSpin > 0f ? _rigidbody.angularVelocity.magnitude / maxSpin : 0f;

        EventManager.Instance.SetParameter(loopEvent, liftParameter, Mathf.Clamp01(Mathf.Max(lift, spin)), gameObject);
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
