using Svelto.IoC;
using UnityEngine;

internal sealed class StartupTracker : IInjectionListener
{
	private readonly float _startTime;

	public StartupTracker()
	{
		_startTime = Time.realtimeSinceStartup;
	}

	[Inject]
	internal WorldSwitchService WorldSwitch { private get; set; }

	void IInjectionListener.OnDependenciesInjected()
	{
		WorldSwitch.TickDispatcher += OnWorldSwitched;
	}

	private void OnWorldSwitched(WorldSwitchMode mode)
	{
		WorldSwitch.TickDispatcher -= OnWorldSwitched;
		Debug.Log("Started in " + mode + " after " + (Time.realtimeSinceStartup - _startTime).ToString("0.00") + " s");
	}
}
