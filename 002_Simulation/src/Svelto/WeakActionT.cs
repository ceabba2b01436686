using System;
using System.Reflection;
using System.Runtime.CompilerServices;

public class WeakAction<T>
{
	public WeakAction(Action<T> action)
	{
		_method = action.Method;

		object target = action.Target;
		if (target != null && target.GetType().IsDefined(typeof(CompilerGeneratedAttribute), false))
			_strongTarget = target;
		else if (target != null)
			_weakTarget = new WeakReference(target);
	}

	public bool IsValid
	{
		get { return _method.IsStatic || _strongTarget != null || (_weakTarget != null && _weakTarget.IsAlive); }
	}

	public void Invoke(T data)
	{
		object target = _strongTarget ?? (_weakTarget != null ? _weakTarget.Target : null);
		if (target == null && _method.IsStatic == false)
			return;

		((Action<T>)Delegate.CreateDelegate(typeof(Action<T>), target, _method))(data);
	}

	readonly MethodInfo _method;
	readonly WeakReference _weakTarget;
	readonly object _strongTarget;
}
