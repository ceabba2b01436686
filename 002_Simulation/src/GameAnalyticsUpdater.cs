/*
 * Survives scene loads and forwards each Update and the application quit to the injected
 * callbacks, which must be set before the first frame.
 */
using System;
using UnityEngine;

public class GameAnalyticsUpdater : MonoBehaviour
{
	Action _updateCallback;
	Action _quitCallback;

	void Awake()
	{
		DontDestroyOnLoad(gameObject);
	}

	public void InjectUpdateCallback(Action a, Action b)
	{
		_updateCallback = a;
		_quitCallback = b;
	}

	void Update()
	{
		_updateCallback();
	}

	void OnApplicationQuit()
	{
		_quitCallback();
	}
}
