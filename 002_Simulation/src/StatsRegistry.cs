using System.Collections.Generic;

internal sealed class StatsRegistry
{
	private readonly List<IStatsListener> _listeners = new List<IStatsListener>();

	public void Register(IStatsListener listener)
	{
		if (!_listeners.Contains(listener))
		{
			_listeners.Add(listener);
		}
	}

	public void Unregister(IStatsListener listener)
	{
		_listeners.Remove(listener);
	}

	public void RegisterListener(IStatsListener listener)
	{
		Register(listener);
	}

	public void UnregisterListener(IStatsListener listener)
	{
		Unregister(listener);
	}

	public void Subscribe(IStatsListener listener)
	{
		Register(listener);
	}

	public void Unsubscribe(IStatsListener listener)
	{
		Unregister(listener);
	}

}
