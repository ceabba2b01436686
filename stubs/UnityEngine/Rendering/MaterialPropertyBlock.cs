// Stand-in for the Unity engine's MaterialPropertyBlock.
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class MaterialPropertyBlock
    {
        private readonly Dictionary<int, object> m_Values = new Dictionary<int, object>();

        public void Clear()
        {
            m_Values.Clear();
        }

        public void SetColor(string name, Color value)
        {
            SetColor(Shader.PropertyToID(name), value);
        }

        public void SetColor(int nameID, Color value)
        {
            m_Values[nameID] = value;
        }

        internal void CopyTo(MaterialPropertyBlock other)
        {
            other.m_Values.Clear();
            foreach (KeyValuePair<int, object> pair in m_Values)
            {
                other.m_Values[pair.Key] = pair.Value;
            }
        }
    }
}
