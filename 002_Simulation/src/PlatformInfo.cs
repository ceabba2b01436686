using System.Collections;
using System.Collections.Generic;
using Svelto.Tasks;
using UnityEngine;

internal class PlatformInfo : WorldSwitchService
{
	private static GameModeType s_gameMode = GameModeType.Normal;
	private static WorldSwitchMode s_worldSwitchMode = WorldSwitchMode.GarageMode;

	private readonly List<IWorldSwitchListener> _listeners = new List<IWorldSwitchListener>();
	private string _mapName;
	private bool _initialised;
	private bool _machineSpawned;

	public static GameModeType GetGameMode()
	{
		return s_gameMode;
	}

	public static bool IsMultiplayer()
	{
		return s_worldSwitchMode == WorldSwitchMode.SimulationMP;
	}

	public static bool UseAnyBot()
	{
		return s_gameMode == GameModeType.PraticeMode;
	}

	public static bool IsFullEditionMode()
	{
		return (s_worldSwitchMode == WorldSwitchMode.SimulationMP || s_worldSwitchMode == WorldSwitchMode.SimulationSP) && s_gameMode != GameModeType.TestMode;
	}

	public static bool IsAlternateBuild()
	{
		return Application.platform == RuntimePlatform.OSXPlayer || Application.platform == RuntimePlatform.OSXEditor;
	}

	public void Initialise()
	{
		if (_initialised)
		{
			return;
		}
		_initialised = true;
		s_worldSwitchMode = GetWorldSwitchMode();
		AddWorldSwitchingListener(OnWorldSwitching);
		TickDispatcher += OnWorldSwitched;
	}

	public void AddWorldSwitchListener(IWorldSwitchListener listener)
	{
		if (!_listeners.Contains(listener))
		{
			_listeners.Add(listener);
			_listeners.Sort((a, b) => a.Priority.CompareTo(b.Priority));
		}
	}

	public void RemoveWorldSwitchListener(IWorldSwitchListener listener)
	{
		_listeners.Remove(listener);
	}

	public void SetGameMode(GameModeType gameMode, string mapName)
	{
		s_gameMode = gameMode;
		_mapName = mapName;
	}

	public void SetCameraPositionAndRotation(Vector3 position, Vector3 eulerAngles)
	{
		Camera camera = Camera.main;
		if (camera != null)
		{
			camera.transform.position = position;
			camera.transform.rotation = Quaternion.Euler(eulerAngles);
		}
	}

	public void ahwk(LobbyRoomOptions options)
	{
		if (options.GetGameMode() == GameModeType.TestMode)
		{
			SetGameMode(GameModeType.TestMode, options.GetName());
			SwitchWorld(WorldSwitchMode.SimulationSP);
		}
		else
		{
			SwitchWorld(WorldSwitchMode.BuildMode);
		}
	}

	public void ahwl(LobbyRoomOptions options)
	{
		SwitchWorld(WorldSwitchMode.GarageMode);
	}

	public void ahwh(LobbyRoomOptions options)
	{
		SetGameMode(options.GetGameMode(), options.GetName());
		SwitchWorld(WorldSwitchMode.SimulationMP);
	}

	public void ahwe(bool leftBattle)
	{
		_machineSpawned = false;
		SwitchWorld(WorldSwitchMode.GarageMode);
		UnityEngine.SceneManagement.SceneManager.LoadScene(ServiceLoadingFlow.LOBBY_SCENE_NAME);
	}

	public void ahwb()
	{
		_machineSpawned = true;
	}

	private void OnWorldSwitching(WorldSwitchMode mode)
	{
		s_worldSwitchMode = mode;
		if (mode != WorldSwitchMode.SimulationMP && mode != WorldSwitchMode.SimulationSP)
		{
			_machineSpawned = false;
		}
		GetExitTasks().Add(RunListeners(mode, false));
	}

	private void OnWorldSwitched(WorldSwitchMode mode)
	{
		TaskRunner.Instance.Run(RunListeners(mode, true));
		if (mode == WorldSwitchMode.SimulationSP)
		{
			UnityEngine.SceneManagement.SceneManager.LoadScene(_mapName);
		}
	}

	private IEnumerator RunListeners(WorldSwitchMode mode, bool fadeIn)
	{
		IWorldSwitchListener[] listeners = _listeners.ToArray();
		for (int i = 0; i < listeners.Length; i++)
		{
			IWorldSwitchListener listener = listeners[i];
			if (listener.FadeIn != fadeIn)
			{
				continue;
			}
			listener.Execute(mode);
			if (listener.Duration > 0f)
			{
				yield return new WaitForSecondsEnumerator(listener.Duration);
			}
		}
	}
}
