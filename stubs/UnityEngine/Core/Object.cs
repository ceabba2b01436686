// Stand-in for the Unity engine's Object.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
    public class Object
    {
        private static readonly Dictionary<int, Object> s_Live = new Dictionary<int, Object>();
        private static int s_NextInstanceID;

        private int m_InstanceID;
        private bool m_Destroyed;
        private string m_Name;

        internal bool m_DontDestroyOnLoad;
        internal bool m_DestroyPending;

        public Object()
        {
            Register();
        }

        public HideFlags hideFlags { get; set; }

        public string name
        {
            get { return EngineGetName(); }
            set { EngineSetName(value); }
        }

        internal bool isDestroyed
        {
            get { return m_Destroyed; }
        }

        internal virtual string EngineGetName()
        {
            return m_Name ?? string.Empty;
        }

        internal virtual void EngineSetName(string value)
        {
            m_Name = value;
        }

        private void Register()
        {
            m_InstanceID = Interlocked.Increment(ref s_NextInstanceID);
            m_Destroyed = false;
            m_DestroyPending = false;
            lock (s_Live)
            {
                s_Live[m_InstanceID] = this;
            }
        }

        internal void MarkDestroyed()
        {
            if (m_Destroyed)
            {
                return;
            }
            m_Destroyed = true;
            lock (s_Live)
            {
                s_Live.Remove(m_InstanceID);
            }
        }

        internal static List<Object> LiveObjects()
        {
            lock (s_Live)
            {
                List<Object> objects = new List<Object>(s_Live.Values);
                objects.Sort((a, b) => a.m_InstanceID.CompareTo(b.m_InstanceID));
                return objects;
            }
        }

        public int GetInstanceID()
        {
            return m_InstanceID;
        }

        public override int GetHashCode()
        {
            return m_InstanceID;
        }

        public override bool Equals(object other)
        {
            Object obj = other as Object;
            if (obj == null && other != null && !(other is Object))
            {
                return false;
            }
            return CompareBaseObjects(this, obj);
        }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        private static bool CompareBaseObjects(Object lhs, Object rhs)
        {
            bool lhsNull = (object)lhs == null;
            bool rhsNull = (object)rhs == null;
            if (lhsNull && rhsNull)
            {
                return true;
            }
            if (rhsNull)
            {
                return lhs.m_Destroyed;
            }
            if (lhsNull)
            {
                return rhs.m_Destroyed;
            }
            return ReferenceEquals(lhs, rhs);
        }

        public static bool operator ==(Object x, Object y)
        {
            return CompareBaseObjects(x, y);
        }

        public static bool operator !=(Object x, Object y)
        {
            return !CompareBaseObjects(x, y);
        }

        public static implicit operator bool(Object exists)
        {
            return !CompareBaseObjects(exists, null);
        }

        public static void Destroy(Object obj)
        {
            Destroy(obj, 0f);
        }

        public static void Destroy(Object obj, float t)
        {
            if ((object)obj == null || obj.m_Destroyed)
            {
                return;
            }
            EngineLoop.ScheduleDestroy(obj, t);
        }

        public static void DestroyImmediate(Object obj)
        {
            if ((object)obj == null || obj.m_Destroyed)
            {
                return;
            }
            obj.DestroyNow();
        }

        public static void DestroyImmediate(Object obj, bool allowDestroyingAssets)
        {
            DestroyImmediate(obj);
        }

        internal virtual void DestroyNow()
        {
            MarkDestroyed();
        }

        public static void DontDestroyOnLoad(Object target)
        {
            if ((object)target == null)
            {
                return;
            }
            GameObject go = target as GameObject;
            Component component = target as Component;
            if ((object)component != null)
            {
                go = component.gameObject;
            }
            if ((object)go != null)
            {
                go.transform.root.gameObject.m_DontDestroyOnLoad = true;
                return;
            }
            target.m_DontDestroyOnLoad = true;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return (T)FindObjectOfType(typeof(T));
        }

        public static Object FindObjectOfType(Type type)
        {
            Object[] objects = FindObjectsOfType(type);
            return objects.Length > 0 ? objects[0] : null;
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            Object[] objects = FindObjectsOfType(typeof(T));
            T[] result = new T[objects.Length];
            for (int i = 0; i < objects.Length; i++)
            {
                result[i] = (T)objects[i];
            }
            return result;
        }

        public static Object[] FindObjectsOfType(Type type)
        {
            List<Object> found = new List<Object>();
            foreach (Object obj in LiveObjects())
            {
                if (obj.m_Destroyed || !type.IsInstanceOfType(obj))
                {
                    continue;
                }
                GameObject go = obj as GameObject;
                Component component = obj as Component;
                if ((object)component != null)
                {
                    go = component.gameObject;
                }
                if ((object)go != null && !go.activeInHierarchy)
                {
                    continue;
                }
                found.Add(obj);
            }
            return found.ToArray();
        }

        public static Object Instantiate(Object original)
        {
            return CloneObject(original, null, false, Vector3.zero, Quaternion.identity, false);
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return CloneObject(original, null, true, position, rotation, false);
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation, Transform parent)
        {
            return CloneObject(original, parent, true, position, rotation, true);
        }

        public static Object Instantiate(Object original, Transform parent)
        {
            return CloneObject(original, parent, false, Vector3.zero, Quaternion.identity, false);
        }

        public static Object Instantiate(Object original, Transform parent, bool instantiateInWorldSpace)
        {
            return CloneObject(original, parent, false, Vector3.zero, Quaternion.identity, instantiateInWorldSpace);
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)CloneObject(original, null, false, Vector3.zero, Quaternion.identity, false);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)CloneObject(original, null, true, position, rotation, false);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return (T)CloneObject(original, parent, false, Vector3.zero, Quaternion.identity, false);
        }

        private static Object CloneObject(Object original, Transform parent, bool placed, Vector3 position, Quaternion rotation, bool worldSpace)
        {
            if ((object)original == null || original.m_Destroyed)
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            GameObject sourceGo = original as GameObject;
            Component sourceComponent = original as Component;
            if ((object)sourceComponent != null)
            {
                sourceGo = sourceComponent.gameObject;
            }
            if ((object)sourceGo == null)
            {
                Object copy = original.CloneShallow();
                copy.name = original.name + "(Clone)";
                return copy;
            }

            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject cloneGo = sourceGo.CloneHierarchy(map);
            cloneGo.name = sourceGo.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                Component clonedComponent = pair.Value as Component;
                if ((object)clonedComponent != null && !(clonedComponent is Transform))
                {
                    RemapFields(clonedComponent, map);
                }
            }

            Transform cloneTransform = cloneGo.transform;
            if ((object)parent != null)
            {
                if (placed)
                {
                    cloneTransform.SetParent(parent, false);
                    cloneTransform.position = position;
                    cloneTransform.rotation = rotation;
                }
                else
                {
                    cloneTransform.SetParent(parent, worldSpace);
                }
            }
            else if (placed)
            {
                cloneTransform.position = position;
                cloneTransform.rotation = rotation;
            }

            cloneGo.ActivateClone();

            if ((object)sourceComponent != null)
            {
                return map[sourceComponent];
            }
            return cloneGo;
        }

        internal Object CloneShallow()
        {
            Object copy = (Object)MemberwiseClone();
            copy.m_DontDestroyOnLoad = false;
            copy.Register();
            return copy;
        }

        private static bool IsEngineType(Type type)
        {
            return type == typeof(Object) || type == typeof(Component) || type == typeof(Behaviour) || type == typeof(MonoBehaviour) || type == typeof(Transform) || type == typeof(GameObject);
        }

        private static bool IsSerialized(FieldInfo field)
        {
            if (field.IsNotSerialized || field.IsInitOnly)
            {
                return false;
            }
            return field.IsPublic || field.IsDefined(typeof(SerializeField), false);
        }

        private static object RemapValue(object value, Dictionary<Object, Object> map)
        {
            Object obj = value as Object;
            Object mapped;
            if ((object)obj != null && map.TryGetValue(obj, out mapped))
            {
                return mapped;
            }
            if ((object)obj == null && value != null && value.GetType().IsDefined(typeof(SerializableAttribute), false))
            {
                return RemapSerializedCall(value, map);
            }
            return value;
        }

        // A serialized call (a plain object holding a delegate, as a button's click list holds) that targets a cloned
        // component is copied to target that component's clone.
        private static object RemapSerializedCall(object value, Dictionary<Object, Object> map)
        {
            object copy = value;
            foreach (FieldInfo field in value.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                Delegate call = field.GetValue(value) as Delegate;
                Object target = (call != null) ? call.Target as Object : null;
                Object mapped;
                if ((object)target != null && map.TryGetValue(target, out mapped))
                {
                    if (ReferenceEquals(copy, value))
                    {
                        copy = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(value, null);
                    }
                    field.SetValue(copy, Delegate.CreateDelegate(call.GetType(), mapped, call.Method));
                }
            }
            return copy;
        }

        private static void RemapFields(Component component, Dictionary<Object, Object> map)
        {
            for (Type type = component.GetType(); type != null && !IsEngineType(type); type = type.BaseType)
            {
                FieldInfo[] fields = type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
                foreach (FieldInfo field in fields)
                {
                    if (field.FieldType.IsPrimitive || field.FieldType.IsEnum || field.FieldType == typeof(string))
                    {
                        continue;
                    }
                    object value = field.GetValue(component);
                    if (value == null)
                    {
                        continue;
                    }
                    if (value is Object)
                    {
                        object mapped = RemapValue(value, map);
                        if (!ReferenceEquals(mapped, value))
                        {
                            field.SetValue(component, mapped);
                        }
                        continue;
                    }
                    Array array = value as Array;
                    if (array != null && array.Rank == 1 && !array.GetType().GetElementType().IsValueType)
                    {
                        bool touched = IsSerialized(field);
                        Array copy = (Array)array.Clone();
                        for (int i = 0; i < copy.Length; i++)
                        {
                            object item = copy.GetValue(i);
                            object mapped = RemapValue(item, map);
                            if (!ReferenceEquals(mapped, item))
                            {
                                copy.SetValue(mapped, i);
                                touched = true;
                            }
                        }
                        if (touched)
                        {
                            field.SetValue(component, copy);
                        }
                        continue;
                    }
                    Type valueType = value.GetType();
                    if (valueType.IsGenericType && valueType.GetGenericTypeDefinition() == typeof(List<>))
                    {
                        IList list = (IList)value;
                        bool touched = IsSerialized(field);
                        IList copy = (IList)Activator.CreateInstance(valueType, list.Count);
                        foreach (object item in list)
                        {
                            object mapped = RemapValue(item, map);
                            if (!ReferenceEquals(mapped, item))
                            {
                                touched = true;
                            }
                            copy.Add(mapped);
                        }
                        if (touched)
                        {
                            field.SetValue(component, copy);
                        }
                    }
                }
            }
        }
    }
}
