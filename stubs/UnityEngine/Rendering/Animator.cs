// Stand-in for the Unity engine's Animator.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        private readonly Dictionary<int, bool> m_Bools = new Dictionary<int, bool>();
        private readonly Dictionary<int, float> m_Floats = new Dictionary<int, float>();
        private readonly Dictionary<int, int> m_Ints = new Dictionary<int, int>();

        public float speed { get; set; } = 1f;

        public bool applyRootMotion { get; set; }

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

        public int GetInteger(string name)
        {
            int value;
            m_Ints.TryGetValue(StringToHash(name), out value);
            return value;
        }

        public void SetInteger(string name, int value)
        {
            m_Ints[StringToHash(name)] = value;
        }

        public void SetTrigger(string name)
        {
            m_Bools[StringToHash(name)] = true;
        }

        public void ResetTrigger(string name)
        {
            m_Bools[StringToHash(name)] = false;
        }
    }
}
