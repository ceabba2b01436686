using System;

internal abstract class BoolOperationBase<T> : ParsedRequestBase<T>
{
    private bool _isDone;

    protected BoolOperationBase(string errorTitle, string errorBody, int requestFlags) : base(errorTitle, errorBody, requestFlags)
    {
    }

    public bool isDone
    {
        get { return _isDone; }
    }

    public override void Execute()
    {
        _isDone = false;
        ServiceHub.GetInstance().Publish(new BusMessage(this));
    }

    protected void Complete()
    {
        _isDone = true;
    }

    protected override void OnCompleted()
    {
        _isDone = true;
        base.OnCompleted();
    }

    protected override void OnError(Exception exception)
    {
        _isDone = true;
        base.OnError(exception);
    }
}
