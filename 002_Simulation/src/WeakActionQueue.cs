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
		this.fcq(model, new WeakAction(action), onError);
	}

	public void InvokeAll()
	{
		IEnumerator<WeakAction> enumerator = this.fcr().GetEnumerator();
		while (enumerator.MoveNext())
		{
			enumerator.Current.Invoke();
		}
	}
}
