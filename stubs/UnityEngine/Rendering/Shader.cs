// Stand-in for the Unity engine's Shader.
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Shader : Object
    {
        private static readonly Dictionary<string, int> s_propertyIds = new Dictionary<string, int>();
        private static readonly Dictionary<string, Shader> s_shaders = new Dictionary<string, Shader>();
        private static readonly HashSet<string> s_globalKeywords = new HashSet<string>();

        private Shader(string name)
        {
            this.name = name;
        }

        public static Shader Find(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return null;
            }
            Shader shader;
            if (!s_shaders.TryGetValue(name, out shader))
            {
                shader = new Shader(name);
                s_shaders[name] = shader;
            }
            return shader;
        }

        public static int PropertyToID(string name)
        {
            int id;
            if (!s_propertyIds.TryGetValue(name, out id))
            {
                id = s_propertyIds.Count + 1;
                s_propertyIds[name] = id;
            }
            return id;
        }

        public static void EnableKeyword(string keyword)
        {
            s_globalKeywords.Add(keyword);
        }

        public static void DisableKeyword(string keyword)
        {
            s_globalKeywords.Remove(keyword);
        }
    }
}
