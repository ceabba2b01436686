// Stand-in for the Unity engine's AnimatorStateInfo.
namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        private int m_FullPath;
        private int m_ShortName;
        private float m_NormalizedTime;
        private float m_Length;

        internal AnimatorStateInfo(string name, float normalizedTime, float length)
        {
            m_FullPath = Animator.StringToHash(name);
            m_ShortName = m_FullPath;
            m_NormalizedTime = normalizedTime;
            m_Length = length;
        }

        public int fullPathHash
        {
            get { return m_FullPath; }
        }

        public int shortNameHash
        {
            get { return m_ShortName; }
        }

        public float normalizedTime
        {
            get { return m_NormalizedTime; }
        }

        public float length
        {
            get { return m_Length; }
        }

        public bool IsName(string name)
        {
            int hash = Animator.StringToHash(name);
            return hash == m_FullPath || hash == m_ShortName;
        }
    }
}
