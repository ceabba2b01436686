using System;
using System.Collections.Generic;

internal abstract class ObserverBase<TAction> : PhotonEventDispatcher<TAction> where TAction : class
{
    protected void fcq(BrawlModel model, TAction action, Action<Exception> onError)
    {
        AddSubscriber(model, action, onError);
    }

    protected IEnumerable<TAction> fcr()
    {
        return GetSubscribers();
    }
}
