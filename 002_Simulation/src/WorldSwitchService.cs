using System;
using System.Collections;
using Svelto.Tasks;

internal class WorldSwitchService
{
	private readonly ParallelTaskCollection _switchTasks = new ParallelTaskCollection();
	private readonly ParallelTaskCollection _exitTasks = new ParallelTaskCollection();
	private readonly ParallelTaskCollection _pendingTasks = new ParallelTaskCollection();
	private Action<WorldSwitchMode> _onWorldSwitch;
	private Action<WorldSwitchMode> _onWorldSwitching;
	private WorldSwitchMode _currentMode = WorldSwitchMode.GarageMode;
	private WorldSwitchMode _previousMode = WorldSwitchMode.GarageMode;
	private bool _isSwitching;

	public event Action<WorldSwitchMode> TickDispatcher;

	public event Action<WorldSwitchMode> onSchedulingChanged;

	public event Action<WorldSwitchMode> OnLocalWorldSwitch;

	public void SwitchWorld(WorldSwitchMode mode)
	{
		_previousMode = _currentMode;
		_currentMode = mode;
		_isSwitching = true;
		if (_onWorldSwitching != null)
		{
			_onWorldSwitching(mode);
		}
		if (_onWorldSwitch != null)
		{
			_onWorldSwitch(mode);
		}
		if (onSchedulingChanged != null)
		{
			onSchedulingChanged(mode);
		}
		if (OnLocalWorldSwitch != null)
		{
			OnLocalWorldSwitch(mode);
		}
		TaskRunner.Instance.Run(_pendingTasks);
		TaskRunner.Instance.Run(RunSwitch(mode));
	}

	private IEnumerator RunSwitch(WorldSwitchMode mode)
	{
		while (_exitTasks.MoveNext())
		{
			yield return _exitTasks.Current;
		}
		while (_switchTasks.MoveNext())
		{
			yield return _switchTasks.Current;
		}
		_isSwitching = false;
		if (TickDispatcher != null)
		{
			TickDispatcher(mode);
		}
	}

	public void AddWorldSwitchListener(Action<WorldSwitchMode> listener)
	{
		_onWorldSwitch += listener;
	}

	public void RemoveWorldSwitchListener(Action<WorldSwitchMode> listener)
	{
		_onWorldSwitch -= listener;
	}

	public void AddWorldSwitchingListener(Action<WorldSwitchMode> listener)
	{
		_onWorldSwitching += listener;
	}

	public void RemoveWorldSwitchingListener(Action<WorldSwitchMode> listener)
	{
		_onWorldSwitching -= listener;
	}

	public ParallelTaskCollection GetPendingTasks()
	{
		return _pendingTasks;
	}

	public ParallelTaskCollection GetWorldSwitchTasks()
	{
		return _switchTasks;
	}

	public ParallelTaskCollection GetExitTasks()
	{
		return _exitTasks;
	}

	public WorldSwitchMode GetWorldSwitchMode()
	{
		return _currentMode;
	}

	public bool IsSwitching()
	{
		return _isSwitching;
	}

	public bool IsSwitchingFromGarage()
	{
		return _isSwitching && _previousMode == WorldSwitchMode.GarageMode;
	}
}
