/*
 * Broadcasts pairs of float values to subscribers. Subscription changes are Synchronized on the
 * instance, and raising takes no lock.
 */
using System;
using System.Runtime.CompilerServices;

internal sealed class TwoFloatNotifier
{
	public TwoFloatNotifier()
	{
		// A no-op delegate keeps RaiseValuesChanged from needing a null check.
		_onValuesChanged = (a, b) => { };
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	public void AddValuesListener(Action<float, float> listener)
	{
		_onValuesChanged += listener;
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	public void RemoveValuesListener(Action<float, float> listener)
	{
		_onValuesChanged -= listener;
	}

	public void RaiseValuesChanged(float first, float second)
	{
		_onValuesChanged(first, second);
	}

	private Action<float, float> _onValuesChanged;
}
