using System;
using System.Reflection;
using System.Runtime.CompilerServices;

public class WeakAction
{
	public WeakAction(Action action)
	{
		_method = action.Method;

		object target = action.Target;
		if (target != null && target.GetType().IsDefined(typeof(CompilerGeneratedAttribute), false))
			_strongTarget = target;
		else if (target != null)
			_weakTarget = new WeakReference(target);
	}

	public void Invoke()
	{
		object target = _strongTarget ?? (_weakTarget != null ? _weakTarget.Target : null);
		if (target == null && _method.IsStatic == false)
			return;

		((Action)Delegate.CreateDelegate(typeof(Action), target, _method))();
	}

	readonly MethodInfo _method;
	readonly WeakReference _weakTarget;
	readonly object _strongTarget;
}
