/*
 * Sets an unsigned capacity and an integer level, with listeners that take a UInt32 capacity.
 */
using System;

internal interface PlaybackService
{
    void SetCapacity(UInt32 capacity);

    void AddCapacityListener(Action<UInt32> listener);

    void RemoveCapacityListener(Action<UInt32> listener);

    void SetLevel(Int32 level);
}
