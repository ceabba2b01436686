using System;
using System.Collections.Generic;
using System.Reflection;

internal static class SmartWeakEvent
{
	internal sealed class FastSmartWeakEvent<T> where T : Delegate
	{
		private readonly List<KeyValuePair<WeakReference, MethodInfo>> _handlers = new List<KeyValuePair<WeakReference, MethodInfo>>();

		private readonly List<T> _staticHandlers = new List<T>();

		public void Add(T handler)
		{
			if (handler == null)
			{
				return;
			}
			foreach (Delegate single in handler.GetInvocationList())
			{
				if (single.Target == null)
				{
					_staticHandlers.Add((T)single);
				}
				else
				{
					_handlers.Add(new KeyValuePair<WeakReference, MethodInfo>(new WeakReference(single.Target), single.Method));
				}
			}
		}

		public void Remove(T handler)
		{
			if (handler == null)
			{
				return;
			}
			foreach (Delegate single in handler.GetInvocationList())
			{
				if (single.Target == null)
				{
					_staticHandlers.Remove((T)single);
					continue;
				}
				for (int i = 0; i < _handlers.Count; i++)
				{
					if (_handlers[i].Key.Target == single.Target && _handlers[i].Value == single.Method)
					{
						_handlers.RemoveAt(i);
						break;
					}
				}
			}
		}

		public void Raise(params object[] args)
		{
			foreach (T handler in _staticHandlers.ToArray())
			{
				handler.DynamicInvoke(args);
			}
			foreach (KeyValuePair<WeakReference, MethodInfo> handler in _handlers.ToArray())
			{
				object target = handler.Key.Target;
				if (target == null)
				{
					_handlers.Remove(handler);
				}
				else
				{
					handler.Value.Invoke(target, args);
				}
			}
		}
	}
}
