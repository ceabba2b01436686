// Stand-in for the Unity engine's ParticleSystem.
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        private bool m_Playing;
        private bool m_Paused;
        private int m_ParticleCount;
        private const int MaxParticles = 1000;

        public float time { get; set; }

        public float duration { get; set; } = 5f;

        public bool loop { get; set; } = true;

        public float startLifetime { get; set; } = 5f;

        public float startSpeed { get; set; } = 5f;

        public float startSize { get; set; } = 1f;

        public float startRotation { get; set; }

        public Color startColor { get; set; } = Color.white;

        public bool isPlaying
        {
            get { return m_Playing && !m_Paused; }
        }

        public int particleCount
        {
            get { return m_ParticleCount; }
        }

        public void Play()
        {
            Play(true);
        }

        public void Play(bool withChildren)
        {
            foreach (ParticleSystem system in Systems(withChildren))
            {
                if (!system.m_Paused)
                {
                    system.time = 0f;
                }
                system.m_Playing = true;
                system.m_Paused = false;
            }
        }

        public void Stop()
        {
            Stop(true);
        }

        public void Stop(bool withChildren)
        {
            foreach (ParticleSystem system in Systems(withChildren))
            {
                system.m_Playing = false;
                system.m_Paused = false;
            }
        }

        public void Clear()
        {
            Clear(true);
        }

        public void Clear(bool withChildren)
        {
            foreach (ParticleSystem system in Systems(withChildren))
            {
                system.m_ParticleCount = 0;
            }
        }

        public bool IsAlive()
        {
            return IsAlive(true);
        }

        public bool IsAlive(bool withChildren)
        {
            foreach (ParticleSystem system in Systems(withChildren))
            {
                if (system.m_Playing || system.m_ParticleCount > 0)
                {
                    return true;
                }
            }
            return false;
        }

        public void Emit(int count)
        {
            m_ParticleCount = Mathf.Min(m_ParticleCount + Mathf.Max(count, 0), MaxParticles);
        }

        public void Simulate(float t, bool withChildren = true, bool restart = true)
        {
            foreach (ParticleSystem system in Systems(withChildren))
            {
                system.time = restart ? t : system.time + t;
                system.m_Playing = false;
                system.m_Paused = true;
            }
        }

        private ParticleSystem[] Systems(bool withChildren)
        {
            if (!withChildren)
            {
                return new ParticleSystem[] { this };
            }
            return GetComponentsInChildren<ParticleSystem>(true);
        }
    }
}
