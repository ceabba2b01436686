/*
 * Holds two boolean slots and calls every registered listener with the slot index and new value
 * each time ApplyValues changes a slot. The empty starting delegate keeps the invocation from
 * being null.
 */
using System;

sealed class BoolArrayNotifier
{
    private Action<int, bool> listeners;
    private bool[] values;

    public BoolArrayNotifier()
    {
        listeners = (index, value) => { };
        values = new bool[2];
    }

    internal void ApplyValues(bool[] newValues)
    {
        // Only the first two entries of newValues are read; a shorter array throws.
        for (int i = 0; i < 2; i++)
        {
            if (values[i] != newValues[i])
            {
                listeners(i, newValues[i]);
                values[i] = newValues[i];
            }
        }
    }

    internal void AddListener(Action<int, bool> listener)
    {
        listeners += listener;
    }

    internal void RemoveListener(Action<int, bool> listener)
    {
        listeners -= listener;
    }
}
