using UnityEngine;

internal sealed class QuitListener : MonoBehaviour
{
	public IFrameworkLifecycle quitListenerManager;

	void OnApplicationQuit()
	{
		quitListenerManager.RaiseQuit();
	}
}
