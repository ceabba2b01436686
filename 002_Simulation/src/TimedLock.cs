/*
 * Pairs a duration with a locked flag. IsActive is true when the lock is set or the duration is
 * not zero, so a zero duration with false gives inactive.
 */
using System;

internal sealed class TimedLock
{
    private TimeSpan duration;

    private bool locked;

    public TimedLock(TimeSpan currentTime, bool isInDebt)
    {
        this.SetDuration(currentTime);
        this.SetLocked(isInDebt);
    }

    public TimeSpan GetDuration()
    {
        return this.duration;
    }

    public void SetDuration(TimeSpan value)
    {
        this.duration = value;
    }

    public bool IsLocked()
    {
        return this.locked;
    }

    private void SetLocked(bool value)
    {
        this.locked = value;
    }

    public bool IsActive()
    {
        // A negative duration also counts as active.
        return this.IsLocked() || this.GetDuration() != TimeSpan.Zero;
    }
}
