// Stand-in for NGUI's EventDelegate.
using System.Collections.Generic;

[System.Serializable]
public class EventDelegate
{
    public delegate void Callback();

    private Callback _callback;
    private bool _oneShot;

    public EventDelegate()
    {
    }

    public EventDelegate(Callback call)
    {
        _callback = call;
    }

    public bool oneShot
    {
        get { return _oneShot; }
        set { _oneShot = value; }
    }

    public bool isValid
    {
        get { return _callback != null; }
    }

    public bool Execute()
    {
        if (_callback == null)
        {
            return false;
        }
        _callback();
        return true;
    }

    public static void Execute(List<EventDelegate> list)
    {
        if (list == null)
        {
            return;
        }
        foreach (EventDelegate del in list.ToArray())
        {
            if (del == null || !list.Contains(del))
            {
                continue;
            }
            del.Execute();
            if (del._oneShot)
            {
                list.Remove(del);
            }
        }
    }

    public static EventDelegate Add(List<EventDelegate> list, Callback callback)
    {
        return Add(list, callback, false);
    }

    public static EventDelegate Add(List<EventDelegate> list, Callback callback, bool oneShot)
    {
        if (list == null || callback == null)
        {
            return null;
        }
        foreach (EventDelegate existing in list)
        {
            if (existing != null && existing._callback == callback)
            {
                return existing;
            }
        }
        EventDelegate del = new EventDelegate(callback);
        del._oneShot = oneShot;
        list.Add(del);
        return del;
    }

    public static EventDelegate Set(List<EventDelegate> list, Callback callback)
    {
        if (list == null)
        {
            return null;
        }
        list.Clear();
        return Add(list, callback);
    }

    public static bool Remove(List<EventDelegate> list, Callback callback)
    {
        if (list == null)
        {
            return false;
        }
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i] != null && list[i]._callback == callback)
            {
                list.RemoveAt(i);
                return true;
            }
        }
        return false;
    }
}
