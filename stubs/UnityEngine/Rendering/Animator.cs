// Stand-in for the Unity engine's Animator.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        private Dictionary<int, bool> m_Bools = new Dictionary<int, bool>();
        private Dictionary<int, float> m_Floats = new Dictionary<int, float>();

        public float speed { get; set; } = 1f;

        public string playingState { get; private set; }

        public void Play(string stateName, int layer, float normalizedTime)
        {
            playingState = stateName;
        }

        public static int StringToHash(string name)
        {
            unchecked
            {
                int hash = (int)2166136261;
                foreach (char c in name ?? "")
                {
                    hash = (hash ^ c) * 16777619;
                }
                return hash;
            }
        }

        internal override void OnCloned()
        {
            m_Bools = new Dictionary<int, bool>(m_Bools);
            m_Floats = new Dictionary<int, float>(m_Floats);
        }

        public bool GetBool(string name)
        {
            return GetBool(StringToHash(name));
        }

        public bool GetBool(int id)
        {
            bool value;
            m_Bools.TryGetValue(id, out value);
            return value;
        }

        public void SetBool(string name, bool value)
        {
            SetBool(StringToHash(name), value);
        }

        public void SetBool(int id, bool value)
        {
            m_Bools[id] = value;
        }

        public float GetFloat(string name)
        {
            float value;
            m_Floats.TryGetValue(StringToHash(name), out value);
            return value;
        }

        public void SetFloat(string name, float value)
        {
            m_Floats[StringToHash(name)] = value;
        }
    }
}
