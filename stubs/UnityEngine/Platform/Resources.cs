// Stand-in for the Unity engine's Resources.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Resources
    {
        private static readonly Dictionary<string, Object> s_registered = new Dictionary<string, Object>();
        private static readonly Dictionary<KeyValuePair<string, Type>, Object> s_placeholders = new Dictionary<KeyValuePair<string, Type>, Object>();

        public static void Register(string path, Object asset)
        {
            s_registered[path] = asset;
        }

        public static void ClearRegistered()
        {
            s_registered.Clear();
            s_placeholders.Clear();
        }

        public static Object Load(string path)
        {
            Object asset;
            if (s_registered.TryGetValue(path, out asset) && asset != null)
            {
                return asset;
            }
            return Load(path, UntypedAssetType(path));
        }

        public static T Load<T>(string path) where T : Object
        {
            return (T)Load(path, typeof(T));
        }

        public static Object Load(string path, Type systemTypeInstance)
        {
            Object asset;
            if (s_registered.TryGetValue(path, out asset) && asset != null && systemTypeInstance.IsInstanceOfType(asset))
            {
                return asset;
            }
            KeyValuePair<string, Type> key = new KeyValuePair<string, Type>(path, systemTypeInstance);
            if (s_placeholders.TryGetValue(key, out asset) && asset != null)
            {
                return asset;
            }
            asset = Placeholder(path, systemTypeInstance);
            if (asset != null)
            {
                s_placeholders[key] = asset;
            }
            return asset;
        }

        private static Type UntypedAssetType(string path)
        {
            string assetName = path.Substring(path.LastIndexOf('/') + 1);
            foreach (System.Reflection.Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type type = assembly.GetType(assetName, false);
                if (type != null && !type.IsAbstract && typeof(ScriptableObject).IsAssignableFrom(type))
                {
                    return type;
                }
            }
            return typeof(GameObject);
        }

        private static Object Placeholder(string path, Type type)
        {
            string assetName = path;
            Object asset;
            if (type == typeof(GameObject) || type == typeof(Object))
            {
                GameObject template = GameObject.CreateAsset(assetName);
                asset = template;
            }
            else if (typeof(Component).IsAssignableFrom(type))
            {
                GameObject template = GameObject.CreateAsset(assetName);
                asset = type == typeof(Transform) ? template.transform : template.AddComponent(type);
            }
            else if (type == typeof(Texture2D) || type == typeof(Texture))
            {
                asset = new Texture2D(0, 0);
            }
            else if (type == typeof(TextAsset))
            {
                asset = new TextAsset("");
            }
            else if (type == typeof(Material))
            {
                asset = new Material(Shader.Find("Standard"));
            }
            else if (typeof(ScriptableObject).IsAssignableFrom(type))
            {
                asset = ScriptableObject.CreateInstance(type);
            }
            else if (!type.IsAbstract && type.GetConstructor(Type.EmptyTypes) != null)
            {
                asset = (Object)Activator.CreateInstance(type);
            }
            else
            {
                return null;
            }
            asset.name = assetName;
            return asset;
        }
    }
}
