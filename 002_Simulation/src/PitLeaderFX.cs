using UnityEngine;

internal sealed class PitLeaderFX : MonoBehaviour
{
    public TrailRenderer trailRend;

    private ParticleSystem[] _particles;
    private bool _isLeader;

    private void Awake()
    {
        _particles = GetComponentsInChildren<ParticleSystem>(true);
        if (trailRend == null)
        {
            trailRend = GetComponentInChildren<TrailRenderer>(true);
        }
        ApplyState(false);
    }

    public void SetLeader(bool isLeader)
    {
        _isLeader = isLeader;
        if (isLeader)
        {
            RestartEffect();
        }
        else
        {
            StopLeaderFX();
        }
    }

    public void RestartEffect()
    {
        if (!_isLeader)
        {
            return;
        }
        for (int i = 0; i < _particles.Length; i++)
        {
            _particles[i].Clear();
            _particles[i].Play();
        }
        ApplyState(true);
    }

    public void StopLeaderFX()
    {
        for (int i = 0; i < _particles.Length; i++)
        {
            _particles[i].Stop();
        }
        if (trailRend != null)
        {
            trailRend.enabled = false;
        }
    }

    public void StopLeaderFXImmediately()
    {
        _isLeader = false;
        for (int i = 0; i < _particles.Length; i++)
        {
            _particles[i].Stop();
            _particles[i].Clear();
        }
        ApplyState(false);
    }

    private void ApplyState(bool active)
    {
        if (trailRend != null)
        {
            if (!active)
            {
                trailRend.Clear();
            }
            trailRend.enabled = active;
        }
    }
}
