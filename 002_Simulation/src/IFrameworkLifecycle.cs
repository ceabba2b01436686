/*
 * Keeps a multicast quit callback that RaiseQuit invokes. Once dependencies are injected, it
 * creates a scene GameObject with a QuitListener component and gives that component a reference
 * back to this object.
 */
using System;

sealed class IFrameworkLifecycle : IInjectionListener
{
	public void RaiseQuit()
	{
		_quitHandlers();
	}

	public void AddQuitHandler(Action listener)
	{
		_quitHandlers += listener;
	}

	public void RemoveQuitHandler(Action listener)
	{
		_quitHandlers -= listener;
	}

	void IInjectionListener.OnDependenciesInjected()
	{
		var quitListenerGameObject = new UnityEngine.GameObject("QuitListenerManager");
        var quitListener = quitListenerGameObject.AddComponent<QuitListener>();

		quitListener.quitListenerManager = this;
	}

	static void DoNothing() {}

	event Action quitListenerEvent
	{
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		add 
		{ 
			_quitHandlers += value; 
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		remove 
		{ 
			_quitHandlers -= value; 
		}
	}

	/// <summary>
	/// Starts as a no-op delegate, so RaiseQuit can be called before any handler has been added.
	/// </summary>
	Action _quitHandlers = DoNothing;
}
