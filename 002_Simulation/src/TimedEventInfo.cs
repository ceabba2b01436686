/*
 * Holds a timed event's duration, count, cooldown, radius, cost and start time, all readonly and
 * fixed at construction.
 */
using System;

internal sealed class TimedEventInfo
{
    public readonly float Duration;
    public readonly uint Count;
    public readonly float Cooldown;
    public readonly float Radius;
    public readonly uint Cost;
    public readonly DateTime StartTime;

    public TimedEventInfo(float duration, uint count, float cooldown, float radius, uint cost, DateTime startTime)
    {
        Duration = duration;
        Count = count;
        Cooldown = cooldown;
        Radius = radius;
        Cost = cost;
        StartTime = startTime;
    }
}
