/*
 * Places a ping marker on the minimap. When a ping fires, it builds the indicator for that ping
 * type, converts the sender's world x and z into a position inside the minimap, and raises it on
 * the minimap event. The minimap view arrives through Add, and the camera reference transforms
 * arrive through OnMinimapXZChanged; both must be set before a ping fires.
 */
using System;
using Simulation;
using Svelto.Context;
using Svelto.ES.Legacy;
using Svelto.Factories;
using Svelto.IoC;
using UnityEngine;

sealed class MapPingIndicatorEngine : IWaitForFrameworkDestruction, IEngine, IInjectionListener
{	
	[Inject] IGameObjectFactory pingIndicatorFactory { get; set; }
	[Inject] PingEventSource pingsDispatcher { get; set; }
	[Inject] TransformChangeEvent minimapDispatcher { get; set; }
	[Inject] SynchronizedGameObjectEvent minimapAlarm { get; set; }

	public MapPingIndicatorEngine()
	{
	}

	public Type[] AcceptedComponents()
	{
		return new [] { typeof(MinimapView2) };
	}

	public void Add(IComponent obj)
	{
		if (obj is MinimapView2)
		{
			_minimapView = obj as MinimapView2;
		}
	}

	public void Remove(IComponent obj)
	{
		if (obj is MinimapView2)
		{
			_minimapView = null;
		}
	}

	void IInjectionListener.OnDependenciesInjected()
	{
		pingsDispatcher.AddPingListener(OnPingFired);
		minimapDispatcher.AddHandler(OnMinimapXZChanged);
	}

	void OnPingFired(GameObject sender, PingType pingType, int pingSet)
	{
		GameObject _go0 = pingIndicatorFactory.Build(_minimapView.GetPingIndicatorNameOfType(pingType));
		_go0.SetActive(true);
		Vector3 _v31 = sender.transform.position;

		float _f4    = _minimapView.GetUnscaledHalfMapSize();
		var   _two5  = Vector2.zero;
		float _num36 = _minimapCameraXZPlaneTransform.position.x;

		// x is normalised between the camera origin and the max-corner transform; sender x 50,
		// origin 0 and max 100 give 0.5.
		_two5.x = (_v31.x - _num36) / (_maxCameraPos.position.x - _num36);

		float _num37 = _minimapCameraXZPlaneTransform.position.z;

		_two5.y = (_v31.z - _num37) / (_maxCameraPos.position.z - _num37);

		// The fraction is scaled by the full map size and x is negated; 0.5 with half size 10
		// gives local x -10, and z maps to y the same way.
		var _newPosition8 = new Vector3(-(_two5.x * _f4 * 2f), _two5.y * _f4 * 2f);

		_go0.transform.localPosition = _newPosition8;
		minimapAlarm.Raise(_go0);
	}

	/// <summary>
	/// Stores the latest camera origin and max-corner transforms that OnPingFired uses.
	/// </summary>
	void OnMinimapXZChanged(Transform a, Transform b)
	{
		_minimapCameraXZPlaneTransform = a;
		_maxCameraPos      = b; 
	}

	public void OnFrameworkDestroyed()
	{
		pingsDispatcher.RemovePingListener(OnPingFired);
		minimapDispatcher.RemoveHandler(OnMinimapXZChanged);
	}

	MinimapView2 _minimapView;
	Transform _minimapCameraXZPlaneTransform;
	Transform _maxCameraPos;
}
