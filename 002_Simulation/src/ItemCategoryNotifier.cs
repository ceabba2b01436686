/*
 * Fans an item category and an object ID out to subscribers. Subscribe and Unsubscribe edit a
 * delegate chain under the instance lock, and Notify invokes the chain. The static Dummy handler
 * added in the constructor keeps the chain non-null, so Notify works with no subscribers.
 */
using System;
using System.Runtime.CompilerServices;

internal sealed class ItemCategoryNotifier
{
    Action<ItemCategory, int> eventDelegate;
    
    public ItemCategoryNotifier()
    {
        eventDelegate += Dummy;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void Subscribe(Action<ItemCategory, int> action)
    {
        eventDelegate += action;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void Unsubscribe(Action<ItemCategory, int> action)
    {
        eventDelegate -= action;
    }

    public void Notify(ItemCategory itemCategory, int objectID)
    {
        eventDelegate(itemCategory, objectID);
    }
    
    static void Dummy(ItemCategory itemCategory, int objectID)
    {
    }
}
