using UnityEngine;

internal class CameraShake : MonoBehaviour
{
    public void StartShake(float amount, float duration)
    {
        if (!_shaking)
        {
            _restPosition = transform.localPosition;
        }
        _amount = amount;
        _duration = duration;
        _elapsed = 0f;
        _shaking = duration > 0f;
        if (!_shaking)
        {
            transform.localPosition = _restPosition;
        }
    }

    private void LateUpdate()
    {
        if (!_shaking)
        {
            return;
        }
        _elapsed += Time.deltaTime;
        if (_elapsed >= _duration)
        {
            _shaking = false;
            transform.localPosition = _restPosition;
            return;
        }
        float strength = _amount * (1f - _elapsed / _duration);
        Vector3 offset = new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), Random.Range(-1f, 1f)) * strength;
        transform.localPosition = _restPosition + offset;
    }

    private float _amount;

    private float _duration;

    private float _elapsed;

    private bool _shaking;

    private Vector3 _restPosition;
}
