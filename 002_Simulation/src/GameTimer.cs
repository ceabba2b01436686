using System;

internal sealed class GameTimer
{
	public void AddOnLevelEnded(Action listener)
	{
		_onTimeUp += listener;
	}

	public void RemoveOnLevelEnded(Action listener)
	{
		_onTimeUp -= listener;
	}

	public void AddTimeUpListener(Action listener)
	{
		_onTimeUp += listener;
	}

	public void RemoveTimeUpListener(Action listener)
	{
		_onTimeUp -= listener;
	}

	public void zml(Action listener)
	{
		_onTimeUp += listener;
	}

	public void zmm(Action listener)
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
