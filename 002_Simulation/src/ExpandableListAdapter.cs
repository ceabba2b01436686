/*
 * Loads an array of result entries through an item request and serves header data by index.
 * GetPriority doubles as the item count: zero before any load, otherwise the size of the header
 * list, which Refresh empties after each load. ConvertKeyToType yields a value only when T is the
 * header type, and LoadHeadersRoutine lets a coroutine wait for the load to finish.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Robocraft.GUI;
using Svelto.ServiceLayer;

sealed class ExpandableListAdapter : RequestHandlerBase
{
    ResultEntry[] _dataSubscriberArray;
    readonly ServiceContainer _serviceFactory;
    readonly List<ExpandeableListHeaderData> _representation = new List<ExpandeableListHeaderData>();

    public ExpandableListAdapter(ServiceContainer serviceRequestFactory)
    {
        _serviceFactory = serviceRequestFactory;
    }

    public override int GetPriority()
    {
        if (_dataSubscriberArray == null)
        {
            return 0;
        }
        return _representation.Count;
    }

    public override T ConvertKeyToType<T>(int index)
    {
        T forceCast;
        forceCast = default(T);
        if (index < 0)
        {
            throw new ConfigurationException2(index, GetType().Name);
        }
        // An index at or past the count returns default before any load and throws once data
        // exists; a negative index always throws.
        if (index >= GetPriority())
        {
            if (_dataSubscriberArray == null)
            {
                return default(T);
            }
            throw new ClanIndexException(index, GetType().Name);
        }
        if (typeof(T) == typeof(ExpandeableListHeaderData))
        {
            ExpandeableListHeaderData expandeableListHeaderData = _representation[index];
            try
            {
                // If the conversion fails, an error is logged and default is returned instead of
                // throwing.
                forceCast = (T)Convert.ChangeType(expandeableListHeaderData, typeof(T));
            }
            catch
            {
                Utility.Console.LogError(ObfuscatedStrings.GetString(1517040127), true);
                forceCast = default(T);
            }
        }
        return forceCast;
    }

    public override void LoadHeaders(Action callback, Action<ServiceBehaviour> onFailure)
    {
        var request = ((IServiceRequestFactory)_serviceFactory).Create<IItemRequest>();
        request.SetAnswer(new ServiceAnswer<ResultEntry[]>(entries => {
            // The answer array is cloned, so later changes to the service's array do not reach the
            // stored copy.
            _dataSubscriberArray = ((ResultEntry[])entries.Clone());
            Refresh();
            callback();
        }, behaviour => onFailure(behaviour))).Execute();
    }

    public override IEnumerator LoadHeadersRoutine()
    {
        bool done = false;
        // Failure also sets done after logging, so the routine ends on either outcome instead of
        // waiting forever.
        LoadHeaders(() => done = true, behaviour =>
        {
            Utility.Console.Log(ObfuscatedStrings.GetString(1517034436) + GetType().Name);
            done = true;
        });
        while (!done)
        {
            yield return null;
        }
    }

    void Refresh()
    {
        _representation.Clear();
    }
}
