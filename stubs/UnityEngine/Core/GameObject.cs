// Stand-in for the Unity engine's GameObject.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        private readonly List<Component> m_Components = new List<Component>();
        private Transform m_Transform;
        private bool m_ActiveSelf = true;
        private bool m_ActiveStateKnown;
        private bool m_LastActive;
        private string m_Tag = "Untagged";
        private int m_Layer;
        private bool m_Destroying;
        private bool m_IsAsset;

        public GameObject()
            : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            this.name = name;
            m_Transform = new Transform();
            Attach(m_Transform);
            m_ActiveStateKnown = true;
            m_LastActive = true;
        }

        public GameObject(string name, params Type[] components)
            : this(name)
        {
            foreach (Type type in components)
            {
                AddComponent(type);
            }
        }

        private GameObject(GameObject source, bool clone)
        {
            name = source.name;
            m_Tag = source.m_Tag;
            m_Layer = source.m_Layer;
            m_ActiveSelf = source.m_ActiveSelf;
            hideFlags = source.hideFlags;
        }

        internal static GameObject CreateAsset(string name)
        {
            GameObject asset = new GameObject(name);
            asset.m_IsAsset = true;
            asset.m_LastActive = false;
            asset.m_DontDestroyOnLoad = true;
            return asset;
        }

        public Transform transform
        {
            get { return m_Transform; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public string tag
        {
            get { return m_Tag; }
            set { m_Tag = value; }
        }

        public int layer
        {
            get { return m_Layer; }
            set { m_Layer = value; }
        }

        public bool activeSelf
        {
            get { return m_ActiveSelf; }
        }

        public bool activeInHierarchy
        {
            get
            {
                if (!m_ActiveSelf || m_IsAsset || isDestroyed)
                {
                    return false;
                }
                Transform parent = (object)m_Transform != null ? m_Transform.parent : null;
                return (object)parent == null || parent.gameObject.activeInHierarchy;
            }
        }

        public bool CompareTag(string tag)
        {
            return m_Tag == tag;
        }

        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value || isDestroyed)
            {
                return;
            }
            m_ActiveSelf = value;
            RefreshActiveState();
        }

        internal void RefreshActiveState()
        {
            if (!m_ActiveStateKnown || activeInHierarchy == m_LastActive)
            {
                return;
            }
            RefreshActiveStateRecursive();
        }

        internal void ActivateClone()
        {
            RefreshActiveStateRecursive();
        }

        private void RefreshActiveStateRecursive()
        {
            if (isDestroyed)
            {
                return;
            }
            bool now = activeInHierarchy;
            bool changed = !m_ActiveStateKnown || now != m_LastActive;
            m_ActiveStateKnown = true;
            m_LastActive = now;
            if (changed)
            {
                Component[] components = m_Components.ToArray();
                if (now)
                {
                    foreach (Component component in components)
                    {
                        if (!activeInHierarchy)
                        {
                            break;
                        }
                        component.LifecycleActivate();
                    }
                }
                else
                {
                    foreach (Component component in components)
                    {
                        component.LifecycleDeactivate();
                        component.EngineDeactivateObject();
                    }
                }
            }
            if ((object)m_Transform == null)
            {
                return;
            }
            foreach (Transform child in m_Transform.ChildrenSnapshot())
            {
                child.gameObject.RefreshActiveStateRecursive();
            }
        }

        private void Attach(Component component)
        {
            component.m_GameObject = this;
            m_Components.Add(component);
            MonoBehaviour behaviour = component as MonoBehaviour;
            if ((object)behaviour != null)
            {
                EngineLoop.Register(behaviour);
            }
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            if (componentType == null || !typeof(Component).IsAssignableFrom(componentType) || componentType.IsAbstract)
            {
                Debug.LogError("AddComponent asking for invalid type");
                return null;
            }
            if (componentType == typeof(Transform))
            {
                return m_Transform;
            }
            AddRequiredComponents(componentType);
            Component component = (Component)Activator.CreateInstance(componentType, true);
            Attach(component);
            if (activeInHierarchy)
            {
                component.LifecycleActivate();
            }
            return component;
        }

        private void AddRequiredComponents(Type componentType)
        {
            foreach (RequireComponent attribute in componentType.GetCustomAttributes(typeof(RequireComponent), true))
            {
                foreach (Type required in new Type[] { attribute.m_Type0, attribute.m_Type1, attribute.m_Type2 })
                {
                    if (required != null && GetComponent(required) == null)
                    {
                        AddComponent(required);
                    }
                }
            }
        }

        internal void RemoveComponent(Component component)
        {
            if (!m_Components.Contains(component))
            {
                component.LifecycleDestroy();
                return;
            }
            component.LifecycleDestroy();
            m_Components.Remove(component);
        }

        internal override void DestroyNow()
        {
            if (isDestroyed || m_Destroying)
            {
                return;
            }
            m_Destroying = true;
            foreach (Component component in m_Components.ToArray())
            {
                component.LifecycleDeactivate();
            }
            foreach (Transform child in m_Transform.ChildrenSnapshot())
            {
                child.gameObject.DestroyNow();
            }
            Component[] components = m_Components.ToArray();
            for (int i = components.Length - 1; i >= 0; i--)
            {
                if (!(components[i] is Transform))
                {
                    components[i].LifecycleDestroy();
                }
            }
            m_Transform.DetachFromParent();
            m_Transform.LifecycleDestroy();
            MarkDestroyed();
        }

        internal GameObject CloneHierarchy(Dictionary<Object, Object> map)
        {
            GameObject clone = new GameObject(this, true);
            map[this] = clone;
            foreach (Component component in m_Components)
            {
                Component copy = (Component)component.CloneShallow();
                copy.m_GameObject = clone;
                copy.m_Awoken = false;
                copy.m_EnableCalled = false;
                copy.m_Destroying = false;
                map[component] = copy;
                Transform transformCopy = copy as Transform;
                if ((object)transformCopy != null)
                {
                    transformCopy.ResetHierarchy();
                    clone.m_Transform = transformCopy;
                }
                copy.OnCloned();
                clone.m_Components.Add(copy);
                MonoBehaviour behaviour = copy as MonoBehaviour;
                if ((object)behaviour != null)
                {
                    EngineLoop.Register(behaviour);
                }
            }
            foreach (Transform child in m_Transform.ChildrenSnapshot())
            {
                GameObject childClone = child.gameObject.CloneHierarchy(map);
                childClone.m_Transform.SetParent(clone.m_Transform, false);
            }
            return clone;
        }

        public T GetComponent<T>()
        {
            foreach (Component component in m_Components)
            {
                if (component is T)
                {
                    return (T)(object)component;
                }
            }
            return default(T);
        }

        public Component GetComponent(Type type)
        {
            foreach (Component component in m_Components)
            {
                if (type.IsInstanceOfType(component))
                {
                    return component;
                }
            }
            return null;
        }

        public Component GetComponent(string type)
        {
            foreach (Component component in m_Components)
            {
                for (Type t = component.GetType(); t != null; t = t.BaseType)
                {
                    if (t.Name == type || t.FullName == type)
                    {
                        return component;
                    }
                }
            }
            return null;
        }

        public T[] GetComponents<T>()
        {
            List<T> results = new List<T>();
            GetComponents<T>(results);
            return results.ToArray();
        }

        public void GetComponents<T>(List<T> results)
        {
            results.Clear();
            foreach (Component component in m_Components)
            {
                if (component is T)
                {
                    results.Add((T)(object)component);
                }
            }
        }

        public Component[] GetComponents(Type type)
        {
            List<Component> results = new List<Component>();
            foreach (Component component in m_Components)
            {
                if (type.IsInstanceOfType(component))
                {
                    results.Add(component);
                }
            }
            return results.ToArray();
        }

        private void CollectInChildren(Type type, bool includeInactive, List<Component> results, bool firstOnly)
        {
            if (!includeInactive && !activeInHierarchy)
            {
                return;
            }
            foreach (Component component in m_Components)
            {
                if (type.IsInstanceOfType(component))
                {
                    results.Add(component);
                    if (firstOnly)
                    {
                        return;
                    }
                }
            }
            foreach (Transform child in m_Transform.ChildrenSnapshot())
            {
                child.gameObject.CollectInChildren(type, includeInactive, results, firstOnly);
                if (firstOnly && results.Count > 0)
                {
                    return;
                }
            }
        }

        public T GetComponentInChildren<T>()
        {
            return GetComponentInChildren<T>(false);
        }

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            return (T)(object)GetComponentInChildren(typeof(T), includeInactive);
        }

        public Component GetComponentInChildren(Type type)
        {
            return GetComponentInChildren(type, false);
        }

        public Component GetComponentInChildren(Type type, bool includeInactive)
        {
            List<Component> results = new List<Component>();
            CollectInChildren(type, includeInactive, results, true);
            return results.Count > 0 ? results[0] : null;
        }

        public T[] GetComponentsInChildren<T>()
        {
            return GetComponentsInChildren<T>(false);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> results = new List<T>();
            GetComponentsInChildren<T>(includeInactive, results);
            return results.ToArray();
        }

        public void GetComponentsInChildren<T>(bool includeInactive, List<T> results)
        {
            results.Clear();
            List<Component> found = new List<Component>();
            CollectInChildren(typeof(T), includeInactive, found, false);
            foreach (Component component in found)
            {
                results.Add((T)(object)component);
            }
        }

        public Component[] GetComponentsInChildren(Type type)
        {
            return GetComponentsInChildren(type, false);
        }

        public Component[] GetComponentsInChildren(Type type, bool includeInactive)
        {
            List<Component> found = new List<Component>();
            CollectInChildren(type, includeInactive, found, false);
            return found.ToArray();
        }

        public T GetComponentInParent<T>()
        {
            return (T)(object)GetComponentInParent(typeof(T));
        }

        public Component GetComponentInParent(Type type)
        {
            for (Transform t = m_Transform; (object)t != null; t = t.parent)
            {
                GameObject go = t.gameObject;
                if (!go.activeInHierarchy)
                {
                    continue;
                }
                Component component = go.GetComponent(type);
                if ((object)component != null)
                {
                    return component;
                }
            }
            return null;
        }

        public T[] GetComponentsInParent<T>()
        {
            return GetComponentsInParent<T>(false);
        }

        public T[] GetComponentsInParent<T>(bool includeInactive)
        {
            List<T> results = new List<T>();
            for (Transform t = m_Transform; (object)t != null; t = t.parent)
            {
                GameObject go = t.gameObject;
                if (!includeInactive && !go.activeInHierarchy)
                {
                    continue;
                }
                foreach (Component component in go.m_Components)
                {
                    if (component is T)
                    {
                        results.Add((T)(object)component);
                    }
                }
            }
            return results.ToArray();
        }

        private static List<GameObject> ActiveObjects()
        {
            List<GameObject> result = new List<GameObject>();
            foreach (Object obj in LiveObjects())
            {
                GameObject go = obj as GameObject;
                if ((object)go != null && !go.isDestroyed && go.activeInHierarchy)
                {
                    result.Add(go);
                }
            }
            return result;
        }

        public static GameObject Find(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return null;
            }
            bool rooted = name[0] == '/';
            string path = rooted ? name.Substring(1) : name;
            int slash = path.IndexOf('/');
            string first = slash < 0 ? path : path.Substring(0, slash);
            string rest = slash < 0 ? null : path.Substring(slash + 1);
            foreach (GameObject go in ActiveObjects())
            {
                if (rooted && (object)go.m_Transform.parent != null)
                {
                    continue;
                }
                if (rest == null)
                {
                    if (go.name == path)
                    {
                        return go;
                    }
                    continue;
                }
                if (go.name != first)
                {
                    continue;
                }
                Transform found = go.m_Transform.Find(rest);
                if ((object)found != null && found.gameObject.activeInHierarchy)
                {
                    return found.gameObject;
                }
            }
            return null;
        }
    }
}
