/*
 * Counts down in wall-clock time. Start sets the remaining seconds and the reference time, and
 * each Tick measures the real time since the previous Tick with DateTime.UtcNow, ignoring its
 * deltaSec argument. When the count runs out, the finished listeners fire once, the remainder is
 * pinned to zero and the timer stops. Tick listeners receive the remaining seconds on every
 * running Tick. Pause and Stop both only halt ticking; Start is the only way to run again.
 */
using System;
using System.Runtime.CompilerServices;

internal sealed class CountdownTimer2
{
    DateTime _lastTime;
    /// <summary>
    /// Holds double.MaxValue until Start is called.
    /// </summary>
    double _remainingSeconds = double.MaxValue;
    bool _stopped;
    Action _finishedEvent = () => { };
    Action<double> _tickEvent = (_) => { };

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void AddFinishedListener(Action action)
    {
        _finishedEvent += action;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void RemoveFinishedListener(Action action)
    {
        _finishedEvent -= action;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void AddTickListener(Action<double> action)
    {
        _tickEvent += action;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void RemoveTickListener(Action<double> action)
    {
        _tickEvent -= action;
    }

    public void Start(int seconds)
    {
        _stopped = false;
        _remainingSeconds = seconds;
        _lastTime = DateTime.UtcNow;
    }

    public void Pause()
    {
        _stopped = true;
    }

    public void Stop()
    {
        _stopped = true;
    }

    public void Tick(float deltaSec)
    {
        if (!_stopped)
        {
            DateTime now = DateTime.UtcNow;
            float elapsed = Convert.ToSingle((now - _lastTime).TotalSeconds);
            _lastTime = now;

            if (_remainingSeconds > 0d)
            {
                _remainingSeconds -= elapsed;
            }

            bool finished = _remainingSeconds <= 0d;

            // Inside this branch _stopped is false, so the test is true exactly when the countdown
            // has run out. Example: after Start(3), ticks 1.2 s apart leave 1.8, then 0.6, then
            // -0.6, which fires finished and pins the value to 0.
            if (finished != _stopped)
            {
                _stopped = finished;
                _finishedEvent();
                _remainingSeconds = 0d;
            }

            // The finishing Tick still reports 0 to tick listeners; later Ticks do nothing because
            // the timer is now stopped.
            _tickEvent(_remainingSeconds);
        }
    }
}
