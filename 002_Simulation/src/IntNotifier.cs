/*
 * Passes an int to a public handler field that starts as a no-op.
 */
using System;

internal sealed class IntNotifier
{
	public IntNotifier()
	{
	}

	public void Notify(int value)
	{
		this.handler(value);
	}

	public Action<int> handler = delegate(int value)
	{
	};
}
