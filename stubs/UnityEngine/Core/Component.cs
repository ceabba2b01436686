// Stand-in for the Unity engine's Component.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject m_GameObject;
        internal bool m_Awoken;
        internal bool m_EnableCalled;
        internal bool m_Destroying;

        public GameObject gameObject
        {
            get { return m_GameObject; }
        }

        public Transform transform
        {
            get { return (object)m_GameObject != null ? m_GameObject.transform : null; }
        }

        public string tag
        {
            get { return gameObject.tag; }
            set { gameObject.tag = value; }
        }

        internal override string EngineGetName()
        {
            return (object)m_GameObject != null ? m_GameObject.name : base.EngineGetName();
        }

        internal override void EngineSetName(string value)
        {
            if ((object)m_GameObject != null)
            {
                m_GameObject.name = value;
            }
            else
            {
                base.EngineSetName(value);
            }
        }

        internal virtual bool isEnabledForEngine
        {
            get { return true; }
        }

        internal virtual void EngineAwake()
        {
        }

        internal virtual void EngineEnable()
        {
        }

        internal virtual void EngineDisable()
        {
        }

        internal virtual void EngineDestroy()
        {
        }

        internal virtual void EngineDeactivateObject()
        {
        }

        internal virtual void OnCloned()
        {
        }

        internal void LifecycleActivate()
        {
            if (isDestroyed)
            {
                return;
            }
            if (!m_Awoken)
            {
                m_Awoken = true;
                EngineAwake();
            }
            if (!isDestroyed && !m_EnableCalled && isEnabledForEngine && (object)m_GameObject != null && m_GameObject.activeInHierarchy)
            {
                m_EnableCalled = true;
                EngineEnable();
            }
        }

        internal void LifecycleDeactivate()
        {
            if (m_EnableCalled)
            {
                m_EnableCalled = false;
                EngineDisable();
            }
        }

        internal void LifecycleDestroy()
        {
            if (isDestroyed || m_Destroying)
            {
                return;
            }
            m_Destroying = true;
            LifecycleDeactivate();
            if (m_Awoken)
            {
                EngineDestroy();
            }
            MarkDestroyed();
        }

        internal override void DestroyNow()
        {
            if ((object)m_GameObject != null && !(this is Transform))
            {
                m_GameObject.RemoveComponent(this);
            }
            else if ((object)m_GameObject == null)
            {
                LifecycleDestroy();
            }
        }

        public bool CompareTag(string tag)
        {
            return gameObject.CompareTag(tag);
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public Component GetComponent(Type type)
        {
            return gameObject.GetComponent(type);
        }

        public Component GetComponent(string type)
        {
            return gameObject.GetComponent(type);
        }

        public T[] GetComponents<T>()
        {
            return gameObject.GetComponents<T>();
        }

        public void GetComponents<T>(List<T> results)
        {
            gameObject.GetComponents<T>(results);
        }

        public Component[] GetComponents(Type type)
        {
            return gameObject.GetComponents(type);
        }

        public T GetComponentInChildren<T>()
        {
            return gameObject.GetComponentInChildren<T>();
        }

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            return gameObject.GetComponentInChildren<T>(includeInactive);
        }

        public Component GetComponentInChildren(Type type)
        {
            return gameObject.GetComponentInChildren(type);
        }

        public T[] GetComponentsInChildren<T>()
        {
            return gameObject.GetComponentsInChildren<T>();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            return gameObject.GetComponentsInChildren<T>(includeInactive);
        }

        public void GetComponentsInChildren<T>(bool includeInactive, List<T> result)
        {
            gameObject.GetComponentsInChildren<T>(includeInactive, result);
        }

        public Component[] GetComponentsInChildren(Type type)
        {
            return gameObject.GetComponentsInChildren(type);
        }

        public Component[] GetComponentsInChildren(Type type, bool includeInactive)
        {
            return gameObject.GetComponentsInChildren(type, includeInactive);
        }

        public T GetComponentInParent<T>()
        {
            return gameObject.GetComponentInParent<T>();
        }

        public Component GetComponentInParent(Type type)
        {
            return gameObject.GetComponentInParent(type);
        }

        public T[] GetComponentsInParent<T>()
        {
            return gameObject.GetComponentsInParent<T>();
        }

        public T[] GetComponentsInParent<T>(bool includeInactive)
        {
            return gameObject.GetComponentsInParent<T>(includeInactive);
        }
    }
}
