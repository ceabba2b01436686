// Stand-in for the Unity engine's Material.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        private readonly Dictionary<int, Color> m_Colors = new Dictionary<int, Color>();
        private readonly Dictionary<int, float> m_Floats = new Dictionary<int, float>();
        private readonly Dictionary<int, Texture> m_Textures = new Dictionary<int, Texture>();
        private readonly Dictionary<int, Vector4> m_Vectors = new Dictionary<int, Vector4>();
        private readonly HashSet<string> m_Keywords = new HashSet<string>();

        private static readonly int s_colorId = Shader.PropertyToID("_Color");
        private static readonly int s_mainTexId = Shader.PropertyToID("_MainTex");

        public Shader shader { get; set; }

        public int renderQueue { get; set; } = -1;

        public Material(Shader shader)
        {
            this.shader = shader;
            name = "";
        }

        public Material(Material source)
        {
            CopyPropertiesFromMaterial(source);
            shader = source.shader;
            name = source.name;
        }

        public Color color
        {
            get { return GetColor(s_colorId); }
            set { SetColor(s_colorId, value); }
        }

        public Texture mainTexture
        {
            get { return GetTexture(s_mainTexId); }
            set { SetTexture(s_mainTexId, value); }
        }

        public string[] shaderKeywords
        {
            get { return new List<string>(m_Keywords).ToArray(); }
            set
            {
                m_Keywords.Clear();
                foreach (string keyword in value)
                {
                    m_Keywords.Add(keyword);
                }
            }
        }

        public bool HasProperty(string propertyName)
        {
            return HasProperty(Shader.PropertyToID(propertyName));
        }

        public bool HasProperty(int nameID)
        {
            return m_Colors.ContainsKey(nameID) || m_Floats.ContainsKey(nameID) || m_Textures.ContainsKey(nameID) || m_Vectors.ContainsKey(nameID);
        }

        public void SetColor(string propertyName, Color value)
        {
            SetColor(Shader.PropertyToID(propertyName), value);
        }

        public void SetColor(int nameID, Color value)
        {
            m_Colors[nameID] = value;
        }

        public Color GetColor(string propertyName)
        {
            return GetColor(Shader.PropertyToID(propertyName));
        }

        public Color GetColor(int nameID)
        {
            Color value;
            if (m_Colors.TryGetValue(nameID, out value))
            {
                return value;
            }
            Vector4 vector;
            if (m_Vectors.TryGetValue(nameID, out vector))
            {
                return vector;
            }
            return new Color(0f, 0f, 0f, 0f);
        }

        public void SetFloat(string propertyName, float value)
        {
            SetFloat(Shader.PropertyToID(propertyName), value);
        }

        public void SetFloat(int nameID, float value)
        {
            m_Floats[nameID] = value;
        }

        public float GetFloat(string propertyName)
        {
            return GetFloat(Shader.PropertyToID(propertyName));
        }

        public float GetFloat(int nameID)
        {
            float value;
            m_Floats.TryGetValue(nameID, out value);
            return value;
        }

        public void SetInt(string propertyName, int value)
        {
            SetFloat(propertyName, value);
        }

        public int GetInt(string propertyName)
        {
            return (int)GetFloat(propertyName);
        }

        public void SetTexture(string propertyName, Texture value)
        {
            SetTexture(Shader.PropertyToID(propertyName), value);
        }

        public void SetTexture(int nameID, Texture value)
        {
            m_Textures[nameID] = value;
        }

        public Texture GetTexture(string propertyName)
        {
            return GetTexture(Shader.PropertyToID(propertyName));
        }

        public Texture GetTexture(int nameID)
        {
            Texture value;
            m_Textures.TryGetValue(nameID, out value);
            return value;
        }

        public void SetVector(string propertyName, Vector4 value)
        {
            SetVector(Shader.PropertyToID(propertyName), value);
        }

        public void SetVector(int nameID, Vector4 value)
        {
            m_Vectors[nameID] = value;
        }

        public Vector4 GetVector(string propertyName)
        {
            return GetVector(Shader.PropertyToID(propertyName));
        }

        public Vector4 GetVector(int nameID)
        {
            Vector4 value;
            if (m_Vectors.TryGetValue(nameID, out value))
            {
                return value;
            }
            Color color;
            if (m_Colors.TryGetValue(nameID, out color))
            {
                return color;
            }
            return Vector4.zero;
        }

        public void EnableKeyword(string keyword)
        {
            m_Keywords.Add(keyword);
        }

        public void DisableKeyword(string keyword)
        {
            m_Keywords.Remove(keyword);
        }

        public bool IsKeywordEnabled(string keyword)
        {
            return m_Keywords.Contains(keyword);
        }

        public void CopyPropertiesFromMaterial(Material mat)
        {
            Copy(mat.m_Colors, m_Colors);
            Copy(mat.m_Floats, m_Floats);
            Copy(mat.m_Textures, m_Textures);
            Copy(mat.m_Vectors, m_Vectors);
            m_Keywords.Clear();
            m_Keywords.UnionWith(mat.m_Keywords);
            renderQueue = mat.renderQueue;
        }

        private static void Copy<T>(Dictionary<int, T> from, Dictionary<int, T> to)
        {
            to.Clear();
            foreach (KeyValuePair<int, T> pair in from)
            {
                to[pair.Key] = pair.Value;
            }
        }
    }
}
