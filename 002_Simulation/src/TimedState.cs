/// <summary>
/// Holds a long timestamp and five public integer counters. The default constructor sets the
/// timestamp to -1 and the counters to zero. The copy constructor copies all six values from
/// another instance, so later changes to either instance do not affect the other.
/// </summary>
internal sealed class TimedState
{
    public TimedState()
    {
        SetTimestamp(-1L);
        _shotCountInit = 0;
        _ammoOnceInit = 0;
        _ammoConsumedInit = 0;
        _ammoElapsedTimeInit = 0;
        _ammoPerMinInit = 0;
    }

    public TimedState(TimedState rawData)
    {
        SetTimestamp(rawData.GetTimestamp());
        _shotCountInit = rawData._shotCountInit;
        _ammoOnceInit = rawData._ammoOnceInit;
        _ammoConsumedInit = rawData._ammoConsumedInit;
        _ammoElapsedTimeInit = rawData._ammoElapsedTimeInit;
        _ammoPerMinInit = rawData._ammoPerMinInit;
    }

    public long GetTimestamp()
    {
        return _triggerEnterTime;
    }

    public void SetTimestamp(long currentTime)
    {
        _triggerEnterTime = currentTime;
    }

    public int _shotCountInit;
    public int _ammoOnceInit;
    public int _ammoConsumedInit;
    public int _ammoElapsedTimeInit;
    public int _ammoPerMinInit;

    private long _triggerEnterTime;
}
