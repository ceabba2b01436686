// Stand-in for the Unity engine's AnimationState.
namespace UnityEngine
{
    public sealed class AnimationState
    {
        private readonly AnimationClip m_Clip;
        private readonly string m_Name;
        private float m_StartTime;
        private float m_TimeAtStart;
        private float m_Speed = 1f;
        private bool m_Playing;
        private WrapMode m_WrapMode;

        internal AnimationState(string name, AnimationClip clip, WrapMode wrapMode)
        {
            m_Name = name;
            m_Clip = clip;
            m_WrapMode = clip.wrapMode != WrapMode.Default ? clip.wrapMode : wrapMode;
        }

        public string name
        {
            get { return m_Name; }
        }

        public AnimationClip clip
        {
            get { return m_Clip; }
        }

        public float length
        {
            get { return m_Clip.length; }
        }

        public bool enabled
        {
            get { return m_Playing; }
            set
            {
                if (value && !m_Playing)
                {
                    Restart(time);
                }
                m_Playing = value;
            }
        }

        public float weight { get; set; } = 1f;

        public int layer { get; set; }

        public WrapMode wrapMode
        {
            get { return m_WrapMode; }
            set { m_WrapMode = value; }
        }

        public float speed
        {
            get { return m_Speed; }
            set
            {
                float current = time;
                m_Speed = value;
                Restart(current);
            }
        }

        public float time
        {
            get
            {
                if (!m_Playing)
                {
                    return m_TimeAtStart;
                }
                return m_TimeAtStart + (Time.time - m_StartTime) * m_Speed;
            }
            set { Restart(value); }
        }

        internal bool isPlaying
        {
            get
            {
                if (!m_Playing)
                {
                    return false;
                }
                if (m_WrapMode == WrapMode.Loop || m_WrapMode == WrapMode.PingPong || m_WrapMode == WrapMode.ClampForever)
                {
                    return true;
                }
                float t = time;
                return m_Speed >= 0f ? t < length : t > 0f;
            }
        }

        internal void Play()
        {
            Restart(m_Speed >= 0f ? 0f : length);
            m_Playing = true;
        }

        internal void Stop()
        {
            m_Playing = false;
            m_TimeAtStart = 0f;
        }

        private void Restart(float atTime)
        {
            m_TimeAtStart = atTime;
            m_StartTime = Time.time;
        }
    }
}
