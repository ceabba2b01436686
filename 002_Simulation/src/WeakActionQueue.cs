/*
 * Wraps each enqueued action in a WeakAction registered with its model and error handler;
 * InvokeAll calls every registered subscriber in enumeration order.
 */
using System;
using System.Collections;
using System.Collections.Generic;

internal abstract class WeakActionQueue : ObserverBase<WeakAction>
{
	protected WeakActionQueue()
	{
	}

	public void Enqueue(BrawlModel model, Action action, Action<Exception> onError)
	{
		this.AddSubscriber(model, new WeakAction(action), onError);
	}

	public void InvokeAll()
	{
		IEnumerator<WeakAction> enumerator = this.GetSubscribers().GetEnumerator();
		while (enumerator.MoveNext())
		{
			enumerator.Current.Invoke();
		}
	}
}
