// Stand-in for the Unity engine's MaterialPropertyBlock.
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class MaterialPropertyBlock
    {
        private readonly Dictionary<int, object> m_Values = new Dictionary<int, object>();

        public bool isEmpty
        {
            get { return m_Values.Count == 0; }
        }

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

        public Color GetColor(int nameID)
        {
            return Get(nameID, new Color(0f, 0f, 0f, 0f));
        }

        public void SetFloat(string name, float value)
        {
            SetFloat(Shader.PropertyToID(name), value);
        }

        public void SetFloat(int nameID, float value)
        {
            m_Values[nameID] = value;
        }

        public float GetFloat(int nameID)
        {
            return Get(nameID, 0f);
        }

        public void SetVector(string name, Vector4 value)
        {
            SetVector(Shader.PropertyToID(name), value);
        }

        public void SetVector(int nameID, Vector4 value)
        {
            m_Values[nameID] = value;
        }

        public Vector4 GetVector(int nameID)
        {
            return Get(nameID, Vector4.zero);
        }

        public void SetTexture(string name, Texture value)
        {
            SetTexture(Shader.PropertyToID(name), value);
        }

        public void SetTexture(int nameID, Texture value)
        {
            m_Values[nameID] = value;
        }

        public Texture GetTexture(int nameID)
        {
            return Get<Texture>(nameID, null);
        }

        internal void CopyTo(MaterialPropertyBlock other)
        {
            other.m_Values.Clear();
            foreach (KeyValuePair<int, object> pair in m_Values)
            {
                other.m_Values[pair.Key] = pair.Value;
            }
        }

        private T Get<T>(int nameID, T fallback)
        {
            object value;
            if (m_Values.TryGetValue(nameID, out value) && value is T)
            {
                return (T)value;
            }
            return fallback;
        }
    }
}
