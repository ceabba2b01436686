/*
 * Base for event dispatchers that subscribe callbacks to listeners taken from a PhotonEventRouter
 * by listener type. Each Subscribe overload casts the router's listener to the kind it needs,
 * throws if the cast fails, registers the callback with this dispatcher as owner, and stores a
 * weak reference to the listener. The Notify overloads walk those references and fire only live
 * listeners of the requested type. Dispose hands itself to every live listener's OnAttached,
 * forgets all listeners and drops the changed and completed callbacks. Separately, changed and
 * completed callbacks are plain multicast delegates raised on demand.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

abstract class EventDispatcherBase<T0> : IDisposable, BrawlModel where T0 : struct
{
    protected EventDispatcherBase(PhotonEventRouter<T0> dr,
                  IReadOnlyBus    listenerUIGroup)
    {
	    listenerFactory = dr;
		context = listenerUIGroup;
    }

    /// <summary>
    /// Synchronized locks on this instance, so concurrent adds and removes do not lose delegates;
    /// the Raise methods take no lock.
    /// </summary>
    [MethodImpl(MethodImplOptions.Synchronized)]
    public void AddChanged(Action a)
    {
        changedActions += a;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void RemoveChanged(Action a)
    {
        changedActions -= a;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void AddCompleted(Action a)
    {
        completedActions += a;
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
    public void RemoveCompleted(Action a)
    {
        completedActions -= a;
    }

    public bool IsReady()
    {
		// Readiness comes from the injected bus being active, not from any listener state.
		return context.IsActive();
    }

    public void Subscribe<TListener>(Action a, Action<Exception> b = null)
        where TListener : IClanEventHandler
    {
        // A listener of another kind returns null from the as-cast and leads to the exception
        // below.
        var listener = listenerFactory.GetListener<TListener>() as WeakActionQueue;
        if (listener == null)
        {
            throw new Exception(ObfuscatedStrings.GetString(1517051549) + typeof(TListener));
        }
        listener.Enqueue(this, a, b);
        // Only a weak reference is kept, so a collected listener is skipped by Notify and Dispose;
        // the cast throws if the listener is not a WeakEventDispatcher.
        _listeners.Add(new Svelto.DataStructures.WeakReference<WeakEventDispatcher>((WeakEventDispatcher)listener));
    }

    public void Subscribe<TListener, TData>(Action<TData> a, Action<Exception> b = null)
        where TListener : IEventHandler3<TData>
    {
        var listener = listenerFactory.GetListener<TListener>() as WeakActionBroadcaster<TData>;
        if (listener == null)
        {
            throw new Exception(ObfuscatedStrings.GetString(1517051549) + typeof(TListener));
        }
        listener.Subscribe(this, a, b);
        _listeners.Add(new Svelto.DataStructures.WeakReference<WeakEventDispatcher>((WeakEventDispatcher)listener));
    }

    public void Subscribe<TListener, TData1, TData2>(Action<TData1, TData2> a, Action<Exception> b = null)
        where TListener : IEventHandler<TData1, TData2>
    {
        var listener = listenerFactory.GetListener<TListener>() as EventMessageBase<TData1, TData2>;
        if (listener == null)
        {
			throw new Exception(ObfuscatedStrings.GetString(1517051549) + typeof(TListener));
        }
        listener.AddSubscriber(this, a, b);
        _listeners.Add(new Svelto.DataStructures.WeakReference<WeakEventDispatcher>((WeakEventDispatcher)listener));
    }

    public void Dispose()
    {
        // Listeners that have already been collected are skipped, and the set is cleared
        // afterwards either way.
        foreach (var listenerReference in _listeners)
        {
            if (listenerReference.IsValid)
                listenerReference.Target.OnAttached(this);
		}
		
		_listeners.Clear();

        // After disposal RaiseChanged and RaiseCompleted do nothing until callbacks are added
        // again.
        completedActions = null;
        changedActions = null;
    }

    public void Notify<TEventListener>() where TEventListener : WeakActionQueue
    {
        foreach (var listenerReference in _listeners)
        {
            if (listenerReference != null && listenerReference.IsValid)
            {
                // The as-cast filters the mixed set so only listeners of TEventListener are
                // invoked; the others are ignored.
                var requiredListener = listenerReference.Target as TEventListener;
                if (requiredListener != null)
                {
                    requiredListener.InvokeAll();
                }
            }
        }
    }

    public void Notify<TEventListener, TData>(TData value) where TEventListener : WeakActionBroadcaster<TData>
    {
        foreach (var listenerReference in _listeners)
        {
            if (listenerReference != null && listenerReference.IsValid)
            {
                var requiredListener = listenerReference.Target as TEventListener;
                if (requiredListener != null)
                {
                    requiredListener.Broadcast(value);
                }
            }
        }
    }

    public void Notify<TEventListener, TData1, TData2>(TData1 value1, TData2 value2) where TEventListener : EventMessageBase<TData1, TData2>
    {
        foreach (var listenerReference in _listeners)
        {
            if (listenerReference != null && listenerReference.IsValid)
            {
                var requiredListener = listenerReference.Target as TEventListener;
                if (requiredListener != null)
                {
                    requiredListener.RaiseEvent(value1, value2);
                }
            }
        }
	}

	public virtual void RaiseChanged()
    {
        // The null check covers no subscribers and the state after Dispose.
        if (changedActions != null)
        {
            changedActions();
        }
	}

	public virtual void RaiseCompleted()
    {
        if (completedActions != null)
        {
            completedActions();
        }
    }

    protected IReadOnlyBus context;
    readonly HashSet<Svelto.DataStructures.WeakReference<WeakEventDispatcher>> _listeners = new HashSet<Svelto.DataStructures.WeakReference<WeakEventDispatcher>>();
    readonly PhotonEventRouter<T0>                 listenerFactory;
    Action changedActions;
    Action completedActions;
}
