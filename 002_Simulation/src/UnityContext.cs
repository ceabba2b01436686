/*
 * Links Unity's lifecycle to a Svelto composition root. The generic subclass creates T in Awake
 * and passes it this context. It reports initialization at the end of the first frame after Start
 * and reports destruction in OnDestroy.
 */
using System.Collections;
using Svelto.Context;
using UnityEngine;

public abstract class UnityContext : MonoBehaviour
{
	#region protected_methods
	protected abstract void OnAwake ();
	#endregion
	
	#region Unity_lifecycle

	/// <summary>
	/// Unity calls this private Awake; the abstract hook is how subclasses run their setup at that
	/// point.
	/// </summary>
	private void Awake()
	{
		OnAwake();
	}
	
	#endregion
}

public class UnityContext<T> : UnityContext where T: class, ICompositionRoot, new()
{
	public UnityContext()
	{
	}
	
	#region Unity_lifecycle

	protected override void OnAwake()
	{
		_applicationRoot = new T();
		_applicationRoot.OnContextCreated(this);
	}
	
	void OnDestroy()
	{
		_applicationRoot.OnContextDestroyed();
	}

	/// <summary>
	/// Waits until the end of the frame, then tells the composition root that the context is initialized.
	/// </summary>
	void Start()
	{
		// Outside play mode no coroutine starts, so OnContextInitialized is never called.
		if (Application.isPlaying)
			StartCoroutine(WaitForFrameworkInitialization());
	}

	IEnumerator WaitForFrameworkInitialization()
	{
		// Waiting for the end of the frame lets every other Start of that frame run before the
		// root is told.
		yield return new WaitForEndOfFrame();

		_applicationRoot.OnContextInitialized();
	}
	#endregion
	
	#region fields
	T _applicationRoot;
	#endregion
}
