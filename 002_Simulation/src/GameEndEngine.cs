using Svelto.ECS;
using Svelto.Ticker;

internal sealed class GameEndEngine : IEngine, ITickable
{
	readonly GameEndObserver _observer;

	bool _started;
	float _elapsedTime;

	public GameEndEngine(GameEndObserver observer)
	{
		_observer = observer;
		_observer.AddAction(OnSpawnCompleted);
	}

	public void Tick(float deltaSec)
	{
		if (_started)
			_elapsedTime += deltaSec;
	}

	void OnSpawnCompleted()
	{
		_started = true;
	}
}
