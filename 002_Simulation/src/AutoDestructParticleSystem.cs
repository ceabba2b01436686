/*
 * Deactivates the object once its first child particle system is non-looping, stopped and has no
 * live particles left; the search includes inactive children.
 */
using UnityEngine;

internal class AutoDestructParticleSystem : MonoBehaviour
{
    private ParticleSystem _particleSystem;

    private void Awake ()
    {
        _particleSystem = GetComponentInChildren<ParticleSystem>(true);
    }

    private void LateUpdate ()
    {
        if (_particleSystem != null && !_particleSystem.loop)
        {
            // While it is still playing, its particles have not finished, so the check waits.
            if (_particleSystem.isPlaying)
                return;

            var hasParticles = _particleSystem.IsAlive(true);
            if (!hasParticles)
                gameObject.SetActive(false);
        }
    }
}
