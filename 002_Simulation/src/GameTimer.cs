using System;

internal sealed class GameTimer
{
	public void AddTimeUpListener(Action listener)
	{
		_onTimeUp += listener;
	}

	public void RemoveTimeUpListener(Action listener)
	{
		_onTimeUp -= listener;
	}

	public void Trigger()
	{
		if (_onTimeUp != null)
			_onTimeUp();
	}

	Action _onTimeUp;
}
