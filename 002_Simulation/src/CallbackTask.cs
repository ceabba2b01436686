/*
 * Wraps a growing coroutine as a task that reports how it ended: success and failure from the base
 * coroutine both go through Complete, which marks the task done, pins progress at 1 and raises the
 * handlers registered with WithCallback, passing true or false.
 */
using System;
using Svelto.Tasks;

abstract class CallbackTask<T> : GrowingCoroutine<T>, IAbstractTask, ITask
{
    event Action<bool> _onTaskEnded;
    bool _isDone;
    float _progress;

    public CallbackTask(string taskName, string processName, int maxIteration) : base(taskName, processName, maxIteration)
    { }

    public bool isDone
    {
        get { return _isDone; }
    }

    void SetDone(bool a)
    {
        _isDone = a;
    }

    public float GetProgress()
    {
        return _progress;
    }

    void SetProgress(float a)
    {
        _progress = a;
    }

    public IAbstractTask WithCallback(Action<bool> onEnded)
    {
        // Handlers accumulate, so each call adds one more; returning the task lets registration be
        // chained.
        _onTaskEnded += onEnded;
        return this;
    }

    protected override void OnSucceeded()
    {
        base.OnSucceeded();
        Complete(true);
    }

    protected override void OnFailed(Exception ex)
    {
        base.OnFailed(ex);
        Complete(false);
    }

    protected void Complete(bool result)
    {
        SetDone(true);
        SetProgress(1f);

        if (this._onTaskEnded != null)
            this._onTaskEnded(result);
    }
}
