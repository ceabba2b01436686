using UnityEngine;

internal sealed class AlignmentRectifierEffectView : MonoBehaviour
{
    private GameObjectPool pool;

    private ParticleSystem[] particles;

    private bool isPlaying;

    public void SetSize(float size)
    {
        transform.localScale = Vector3.one * size;
    }

    public void Play(GameObjectPool effectPool, AlignmentRectifierData data)
    {
        pool = effectPool;
        particles = GetComponentsInChildren<ParticleSystem>();
        for (int i = 0; i < particles.Length; i++)
        {
            particles[i].Play();
        }
        isPlaying = true;
    }

    public void Stop()
    {
        if (particles != null)
        {
            for (int i = 0; i < particles.Length; i++)
            {
                particles[i].Stop();
            }
        }
        Recycle();
    }

    private void Update()
    {
        if (!isPlaying)
        {
            return;
        }
        for (int i = 0; i < particles.Length; i++)
        {
            if (particles[i].IsAlive())
            {
                return;
            }
        }
        Recycle();
    }

    private void Recycle()
    {
        if (!isPlaying)
        {
            return;
        }
        isPlaying = false;
        transform.parent = null;
        pool.Recycle(gameObject);
    }
}
