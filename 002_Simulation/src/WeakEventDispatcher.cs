using System;
using System.Collections.Generic;
using Svelto.DataStructures;

abstract class WeakEventDispatcher
{
    abstract public int GetPriority();
    abstract public void OnAttached(BrawlModel model);
    abstract public IEnumerable<BrawlModel> GetModels();
    abstract protected void OnEventReceived(ExitGames.Client.Photon.EventData eventData);

    /// <summary>
    /// 이벤트 핸들러에 넘어온 이벤트를 처리하고, Error가 발생하는 경우 등록된
    /// Action 델리게이트에 예외를 전달합니다.
    /// </summary>
    public void Dispatch(ExitGames.Client.Photon.EventData eventData)
    {
        try
        {
            OnEventReceived(eventData);
        }
        catch (Exception e)
        {
            HandleException(e);
        }
    }

    public void Dispatch(object obj)
    {
        OnEventReceived(obj as ExitGames.Client.Photon.EventData);
    }

    /// <summary>
    /// Delegate를 등록합니다. Delegate가 unssubscribe 되지 않은 경우 자동 해제됩니다.
    /// </summary>
    protected void AddHandler(BrawlModel sender, Action<Exception> action)
    {
        if (action != null)
            onErrors.Add(new Svelto.DataStructures.WeakReference<BrawlModel>(sender), new WeakAction<Exception>(action));
    }
    /// <summary>
    /// 자신과 연관된 event handler 삭제
    /// </summary>
    protected void RemoveHandler(BrawlModel sender)
    {
        foreach (var key in onErrors.Keys)
        {
            if (key != null && key.IsValid && key.Target == sender)
            {
                onErrors.Remove(key);
                break;
            }
        }
    }

    protected void HandleException(Exception e)
    {
        if (onErrors.Count > 0)
        {
            eventSubscribers.Clear();
            eventSubscribers.AddRange(onErrors);

            var _enum = eventSubscribers.GetEnumerator();
            while (_enum.MoveNext())
            {
                // target object not live, kill the event listener
                Svelto.DataStructures.WeakReference<BrawlModel> _key = _enum.Current.Key;
                if (_key == null || _key.IsValid == false)
                {
                    Utility.Console.LogWarning(ObfuscatedStrings.GetString(1517051505));
                    onErrors.Remove(_key);
                    continue;
                }

                WeakAction<Exception> action = _enum.Current.Value;
                if (action == null || action.IsValid == false)
                {
                    Utility.Console.LogWarning(ObfuscatedStrings.GetString(1517051424));
                    onErrors.Remove(_key);
                    continue;
                }

                action.Invoke(e);
            }
            eventSubscribers.Clear();
        }
        else
            throw new Exception(string.Format(ObfuscatedStrings.GetString(1517052346), this), e);
    }
    readonly Dictionary<Svelto.DataStructures.WeakReference<BrawlModel>, WeakAction<Exception>> onErrors = new Dictionary<Svelto.DataStructures.WeakReference<BrawlModel>, WeakAction<Exception>>();
    readonly FasterList<KeyValuePair<Svelto.DataStructures.WeakReference<BrawlModel>, WeakAction<Exception>>> eventSubscribers = new FasterList<KeyValuePair<Svelto.DataStructures.WeakReference<BrawlModel>, WeakAction<Exception>>>();
}
