/*
 * Handler that loads an array of ResultEntry through an IItemRequest and serves entries by index.
 * GetPriority reports how many entries are loaded, and ConvertKeyToType bounds-checks a key
 * against it. LoadHeadersRoutine wraps the callback-based load in a coroutine that yields until an
 * answer arrives.
 */
using System;
using System.Collections;
using Svelto.ServiceLayer;

sealed class ServiceItemList : RequestHandlerBase
{
    private ResultEntry[] items;
    private readonly ServiceContainer container;

    public ServiceItemList(ServiceContainer container)
    {
        this.container = container;
    }

    public override int GetPriority()
    {
        // Reports 0 before any load, so every non-negative key then falls into the out-of-range
        // branch below.
        if (items == null)
        {
            return 0;
        }

        return items.GetLength(0);
    }

    public override T ConvertKeyToType<T>(int key)
    {
        T result = default(T);

        if (key < 0)
        {
            throw new ConfigurationException2(key, GetType().Name);
        }

        if (key >= GetPriority())
        {
            // Before loading, an out-of-range key returns default instead of throwing.
            if (items == null)
            {
                return default(T);
            }

            throw new ClanIndexException(key, GetType().Name);
        }

        // Only a request for ResultEntry returns data; any other T yields default.
        if (typeof(T) == typeof(ResultEntry))
        {
            ResultEntry entry = items[key];
            try
            {
                result = (T)Convert.ChangeType(entry, typeof(T));
            }
            catch
            {
                result = default(T);
            }
        }

        return result;
    }

    public override void LoadHeaders(Action onSuccess, Action<ServiceBehaviour> onFailure)
    {
        IItemRequest request = container.Create<IItemRequest>();
        request.SetAnswer(new ServiceAnswer<ResultEntry[]>(
            entries => StoreItems(entries, onSuccess),
            error => onFailure(error))).Execute();
    }

    public override IEnumerator LoadHeadersRoutine()
    {
        bool isDone = false;

        // A failure is logged and still ends the wait, so the coroutine finishes either way.
        LoadHeaders(() => isDone = true, error =>
        {
            Utility.Console.Log(ObfuscatedStrings.GetString(1517034436) + GetType().Name);
            isDone = true;
        });

        while (!isDone)
        {
            yield return null;
        }
    }

    private void StoreItems(ResultEntry[] entries, Action onSuccess)
    {
        // Array.Clone copies the array shallowly, so later changes to the caller's array do not
        // reorder these entries.
        items = (ResultEntry[])entries.Clone();
        onSuccess();
    }
}
