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
}
