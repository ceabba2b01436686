/*
 * Acts as a one-shot readiness latch: callbacks registered before MarkReady are queued and fired
 * once, and those registered afterwards run at once.
 */
using System;

internal sealed class ReadyGate
{
	private Action _onReady;
	private bool _isReady;
	public ReadyGate()
	{
		this._onReady = delegate()
		{
		};
	}
	public void Subscribe(Action callback)
	{
		bool flag = this._isReady;
		if (flag)
		{
			callback();
		}
		else
		{
			this._onReady += callback;
		}
	}
	public void Unsubscribe(Action callback)
	{
		this._onReady -= callback;
	}
	public void MarkReady()
	{
		this._isReady = true;
		this._onReady();
		// Resetting drops the fired callbacks, so a second MarkReady does not repeat them.
		this._onReady = delegate()
		{
		};
	}
}
