// Stand-in for the Unity engine's ScriptableObject.
using System;

namespace UnityEngine
{
    public class ScriptableObject : Object
    {
        private bool m_Awoken;

        public static ScriptableObject CreateInstance(Type type)
        {
            if (type == null || !typeof(ScriptableObject).IsAssignableFrom(type) || type.IsAbstract)
            {
                Debug.LogError("Instance of " + type + " couldn't be created.");
                return null;
            }
            ScriptableObject instance = (ScriptableObject)Activator.CreateInstance(type, true);
            instance.EngineAwake();
            return instance;
        }

        public static T CreateInstance<T>() where T : ScriptableObject
        {
            return (T)CreateInstance(typeof(T));
        }

        internal void EngineAwake()
        {
            if (m_Awoken)
            {
                return;
            }
            m_Awoken = true;
            EngineMessages.Send(this, "Awake");
            EngineMessages.Send(this, "OnEnable");
        }

        internal override void DestroyNow()
        {
            if (isDestroyed)
            {
                return;
            }
            if (m_Awoken)
            {
                EngineMessages.Send(this, "OnDisable");
                EngineMessages.Send(this, "OnDestroy");
            }
            MarkDestroyed();
        }
    }
}
