// Stand-in for the Unity engine's lookup and sending of script messages (Awake, Update, ...).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class EngineMessages
    {
        private static readonly Dictionary<Type, Dictionary<string, MethodInfo>> s_Messages = new Dictionary<Type, Dictionary<string, MethodInfo>>();

        internal static MethodInfo Find(Type type, string methodName)
        {
            lock (s_Messages)
            {
                Dictionary<string, MethodInfo> methods;
                if (!s_Messages.TryGetValue(type, out methods))
                {
                    methods = new Dictionary<string, MethodInfo>();
                    s_Messages[type] = methods;
                }
                MethodInfo method;
                if (methods.TryGetValue(methodName, out method))
                {
                    return method;
                }
                for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(ScriptableObject); t = t.BaseType)
                {
                    foreach (MethodInfo candidate in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (candidate.Name == methodName && candidate.GetParameters().Length == 0 && !candidate.ContainsGenericParameters)
                        {
                            method = candidate;
                            break;
                        }
                    }
                    if (method != null)
                    {
                        break;
                    }
                }
                methods[methodName] = method;
                return method;
            }
        }

        internal static object Send(Object target, string methodName)
        {
            MethodInfo method = Find(target.GetType(), methodName);
            if (method == null)
            {
                return null;
            }
            try
            {
                return method.Invoke(target, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e, target);
            }
            catch (Exception e)
            {
                Debug.LogException(e, target);
            }
            return null;
        }
    }
}
