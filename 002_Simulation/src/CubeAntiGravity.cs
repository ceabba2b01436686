using UnityEngine;

internal sealed class CubeAntiGravity : MonoBehaviour
{
    public float liftForce;
    public string loopAudioEvent;
    public string volumeParameter;
    public int numberHeliumCubes = 1;

    private Rigidbody _body;
    private bool _functionalsEnabled = true;
    private bool _loopPlaying;

    public void SetFunctionalsEnabled(bool functionalsEnabled)
    {
        _functionalsEnabled = functionalsEnabled;
        UpdateLoop();
    }

    private void OnEnable()
    {
        UpdateLoop();
    }

    private void OnDisable()
    {
        StopLoop();
    }

    private void Update()
    {
        if (_loopPlaying && !string.IsNullOrEmpty(volumeParameter))
        {
            Fabric.EventManager.Instance.SetParameter(loopAudioEvent, volumeParameter, 1f / Mathf.Max(1, numberHeliumCubes), gameObject);
        }
    }

    private void FixedUpdate()
    {
        if (!_functionalsEnabled)
        {
            return;
        }
        if (_body == null)
        {
            _body = GetComponentInParent<Rigidbody>();
            if (_body == null)
            {
                return;
            }
        }
        _body.AddForceAtPosition(Vector3.up * liftForce, transform.position);
    }

    private void UpdateLoop()
    {
        if (_functionalsEnabled && isActiveAndEnabled)
        {
            if (!_loopPlaying && !string.IsNullOrEmpty(loopAudioEvent))
            {
                Fabric.EventManager.Instance.PostEvent(loopAudioEvent, Fabric.EventAction.PlaySound, null, gameObject);
                _loopPlaying = true;
            }
        }
        else
        {
            StopLoop();
        }
    }

    private void StopLoop()
    {
        if (_loopPlaying)
        {
            Fabric.EventManager.Instance.PostEvent(loopAudioEvent, Fabric.EventAction.StopSound, null, gameObject);
            _loopPlaying = false;
        }
    }
}
