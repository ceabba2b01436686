using System;

internal sealed class HudPresenter
{
	private bool _enabled = true;

	private Action<bool> _onVisibilityChanged = delegate
	{
	};

	public void AddVisibilityChangedListener(Action<bool> listener)
	{
		_onVisibilityChanged = (Action<bool>)Delegate.Combine(_onVisibilityChanged, listener);
	}

	public void SetEnabled(bool enabled)
	{
		if (_enabled != enabled)
		{
			_enabled = enabled;
			_onVisibilityChanged(enabled);
		}
	}
}
