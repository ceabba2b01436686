using System;
using System.Collections.Generic;

internal abstract class EventMessageBase<T0, T1> : PhotonEventDispatcher<Action<T0, T1>>
{

    public void RaiseEvent(T0 value1, T1 value2)
    {
        IEnumerator<Action<T0, T1>> enumerator = GetSubscribers().GetEnumerator();
        while (enumerator.MoveNext())
        {
            enumerator.Current(value1, value2);
        }
    }
}
