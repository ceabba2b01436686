// Stand-in for the Unity engine's ParticleSystem.
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        private bool m_Playing;
        private bool m_Paused;
        private int m_ParticleCount;
        private float m_EmissionRate = 10f;
        private bool m_EmissionEnabled = true;

        public float time { get; set; }

        public float duration { get; set; } = 5f;

        public bool loop { get; set; } = true;

        public bool playOnAwake { get; set; } = true;

        public float playbackSpeed { get; set; } = 1f;

        public float startDelay { get; set; }

        public float startLifetime { get; set; } = 5f;

        public float startSpeed { get; set; } = 5f;

        public float startSize { get; set; } = 1f;

        public float startRotation { get; set; }

        public Color startColor { get; set; } = Color.white;

        public float gravityModifier { get; set; }

        public int maxParticles { get; set; } = 1000;

        public float emissionRate
        {
            get { return m_EmissionRate; }
            set { m_EmissionRate = value; }
        }

        public bool enableEmission
        {
            get { return m_EmissionEnabled; }
            set { m_EmissionEnabled = value; }
        }

        public EmissionModule emission
        {
            get { return new EmissionModule(this); }
        }

        public bool isPlaying
        {
            get { return m_Playing && !m_Paused; }
        }

        public bool isPaused
        {
            get { return m_Paused; }
        }

        public bool isStopped
        {
            get { return !m_Playing && !m_Paused; }
        }

        public bool isEmitting
        {
            get { return isPlaying && m_EmissionEnabled; }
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

        public void Pause()
        {
            Pause(true);
        }

        public void Pause(bool withChildren)
        {
            foreach (ParticleSystem system in Systems(withChildren))
            {
                if (system.m_Playing)
                {
                    system.m_Paused = true;
                }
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
            m_ParticleCount = Mathf.Min(m_ParticleCount + Mathf.Max(count, 0), maxParticles);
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

        public struct EmissionModule
        {
            private readonly ParticleSystem m_System;

            internal EmissionModule(ParticleSystem system)
            {
                m_System = system;
            }

            public bool enabled
            {
                get { return m_System.m_EmissionEnabled; }
                set { m_System.m_EmissionEnabled = value; }
            }

            public float rate
            {
                get { return m_System.m_EmissionRate; }
                set { m_System.m_EmissionRate = value; }
            }
        }
    }
}
