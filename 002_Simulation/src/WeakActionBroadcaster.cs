using System;
using System.Collections.Generic;

internal abstract class WeakActionBroadcaster<T> : PhotonEventDispatcher<WeakAction<T>>
{
    public void Subscribe(BrawlModel model, Action<T> action, Action<Exception> onError)
    {
        AddSubscriber(model, new WeakAction<T>(action), onError);
    }

    public void Broadcast(T data)
    {
        IEnumerator<WeakAction<T>> enumerator = GetSubscribers().GetEnumerator();
        while (enumerator.MoveNext())
        {
            if (enumerator.Current.IsValid)
            {
                enumerator.Current.Invoke(data);
            }
        }
    }
}
