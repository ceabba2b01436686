// Stand-in for the Unity engine's Material.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        private readonly Dictionary<int, Color> m_Colors = new Dictionary<int, Color>();
        private readonly Dictionary<int, float> m_Floats = new Dictionary<int, float>();
        private readonly Dictionary<int, Texture> m_Textures = new Dictionary<int, Texture>();
        private readonly Dictionary<int, Vector2> m_TextureOffsets = new Dictionary<int, Vector2>();
        private readonly Dictionary<int, Vector2> m_TextureScales = new Dictionary<int, Vector2>();

        private static readonly int s_colorId = Shader.PropertyToID("_Color");
        private static readonly int s_mainTexId = Shader.PropertyToID("_MainTex");

        public Shader shader { get; set; }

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

        public Vector2 mainTextureOffset
        {
            get { return GetTextureOffset("_MainTex"); }
            set { SetTextureOffset("_MainTex", value); }
        }

        public Vector2 mainTextureScale
        {
            get { return GetTextureScale("_MainTex"); }
            set { SetTextureScale("_MainTex", value); }
        }

        public bool HasProperty(string propertyName)
        {
            return HasProperty(Shader.PropertyToID(propertyName));
        }

        public bool HasProperty(int nameID)
        {
            return m_Colors.ContainsKey(nameID) || m_Floats.ContainsKey(nameID) || m_Textures.ContainsKey(nameID) || m_TextureOffsets.ContainsKey(nameID) || m_TextureScales.ContainsKey(nameID);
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

        public void SetTextureOffset(string propertyName, Vector2 value)
        {
            m_TextureOffsets[Shader.PropertyToID(propertyName)] = value;
        }

        public Vector2 GetTextureOffset(string propertyName)
        {
            Vector2 value;
            m_TextureOffsets.TryGetValue(Shader.PropertyToID(propertyName), out value);
            return value;
        }

        public void SetTextureScale(string propertyName, Vector2 value)
        {
            m_TextureScales[Shader.PropertyToID(propertyName)] = value;
        }

        public Vector2 GetTextureScale(string propertyName)
        {
            Vector2 value;
            if (m_TextureScales.TryGetValue(Shader.PropertyToID(propertyName), out value))
            {
                return value;
            }
            return Vector2.one;
        }

        private void CopyPropertiesFromMaterial(Material mat)
        {
            Copy(mat.m_Colors, m_Colors);
            Copy(mat.m_Floats, m_Floats);
            Copy(mat.m_Textures, m_Textures);
            Copy(mat.m_TextureOffsets, m_TextureOffsets);
            Copy(mat.m_TextureScales, m_TextureScales);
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
