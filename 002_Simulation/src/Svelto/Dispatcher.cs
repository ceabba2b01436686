using System;

public class Dispatcher<T>
{
	public event Action<T> subscribers;

	public void Dispatch(ref T value)
	{
		if (subscribers != null)
			subscribers(value);
	}
}
