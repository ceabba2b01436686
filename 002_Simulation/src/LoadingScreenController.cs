using System;

internal sealed class LoadingScreenController
{
	private DateTime _startTime = DateTime.Now;

	private bool _loading = true;

	private object _appliedPayload;

	public DateTime GetStartTime()
	{
		return _startTime;
	}

	public void gby()
	{
		if (_loading)
		{
			_loading = false;
			_startTime = DateTime.Now;
		}
	}

	public void gbz()
	{
		_loading = true;
	}

	public void Apply(object payload)
	{
		_appliedPayload = payload;
	}

	public void Refresh()
	{
		if (_appliedPayload != null)
		{
			_loading = false;
			_startTime = DateTime.Now;
		}
	}
}
