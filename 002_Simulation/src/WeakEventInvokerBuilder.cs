/*
 * Builds and caches, per method, a dynamic delegate that calls an event handler through a weak
 * reference. For instance methods it fetches the reference's target and returns true without
 * calling when that is null. Otherwise it calls the method with the sender and the args cast to
 * the method's second parameter type, then returns false. Static methods skip the target check.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Reflection.Emit;
using System.Runtime.CompilerServices;

internal static class WeakEventInvokerBuilder
{
    /// <summary>
    /// Looked up by name on WeakReference and called on the first argument by instance invokers.
    /// </summary>
    private static readonly MethodInfo s_getTargetMethod = typeof(WeakReference).GetMethod(ObfuscatedStrings.GetString(1517146592));
    private static readonly Type[] s_parameterTypes = new Type[] { typeof(WeakReference), typeof(object), typeof(EventArgs) };
    /// <summary>
    /// Guarded by locking on itself. Two threads may both build an invoker for one method, and the
    /// later store wins.
    /// </summary>
    private static readonly Dictionary<MethodInfo, WeakEventCallback> s_cache = new Dictionary<MethodInfo, WeakEventCallback>();

    internal static WeakEventCallback CreateInvoker(MethodInfo a_method)
    {
        lock (s_cache)
        {
            WeakEventCallback cached;
            if (s_cache.TryGetValue(a_method, out cached))
            {
                return cached;
            }
        }

        // Handlers declared on compiler-generated types, such as closures, are rejected with an
        // ArgumentException.
        if (a_method.DeclaringType.GetCustomAttributes(typeof(CompilerGeneratedAttribute), false).Length != 0)
        {
            throw new ArgumentException(ObfuscatedStrings.GetString(1517146577));
        }

        ParameterInfo[] parameters = a_method.GetParameters();
        DynamicMethod dynamicMethod = new DynamicMethod(ObfuscatedStrings.GetString(1517146514), typeof(bool), s_parameterTypes, a_method.DeclaringType);
        ILGenerator il = dynamicMethod.GetILGenerator();
        // The non-null target left on the stack becomes the receiver of the later call; a null
        // target is popped and true is returned.
        if (!a_method.IsStatic)
        {
            il.Emit(OpCodes.Ldarg_0);
            il.EmitCall(OpCodes.Callvirt, s_getTargetMethod, null);
            il.Emit(OpCodes.Dup);
            Label targetAlive = il.DefineLabel();
            il.Emit(OpCodes.Brtrue, targetAlive);
            il.Emit(OpCodes.Pop);
            il.Emit(OpCodes.Ldc_I4_1);
            il.Emit(OpCodes.Ret);
            il.MarkLabel(targetAlive);
        }
        il.Emit(OpCodes.Ldarg_1);
        il.Emit(OpCodes.Ldarg_2);
        // Needs at least two parameters. Args of another type throw InvalidCastException when the
        // invoker runs.
        il.Emit(OpCodes.Castclass, parameters[1].ParameterType);
        il.EmitCall(OpCodes.Call, a_method, null);
        // False is returned whenever the handler actually ran.
        il.Emit(OpCodes.Ldc_I4_0);
        il.Emit(OpCodes.Ret);

        WeakEventCallback callback = (WeakEventCallback)dynamicMethod.CreateDelegate(typeof(WeakEventCallback));
        lock (s_cache)
        {
            s_cache[a_method] = callback;
        }
        return callback;
    }

    internal delegate bool WeakEventCallback(WeakReference target, object sender, EventArgs args);
}
