/*
 * Maps integer ids to integer counters. Add throws if the id already exists. Increment and Get
 * throw KeyNotFoundException for an id that was never added. Remove on an unknown id does nothing.
 */
using System.Collections.Generic;

internal sealed class CounterMap
{
    private Dictionary<int, int> counters = new Dictionary<int, int>();

    public CounterMap()
    {
    }

    public void Add(int id, int value)
    {
        counters.Add(id, value);
    }

    public void Remove(int id)
    {
        counters.Remove(id);
    }

    public void Increment(int id)
    {
        Dictionary<int, int> target;
        Dictionary<int, int> source;
        int                  key;
        target = source = counters;
        target[key = id] = source[key] + 1;
    }

    public int Get(int id)
    {
        return counters[id];
    }
}
