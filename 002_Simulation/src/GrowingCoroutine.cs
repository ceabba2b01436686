internal abstract class GrowingCoroutine<T> : ParsedRequestBase<T>
{
    protected GrowingCoroutine(string errorTitle, string errorBody, int requestFlags) : base(errorTitle, errorBody, requestFlags)
    {
    }

    public override void Execute()
    {
        NetworkSession.GetInstance().pkc(new BusMessage(this));
    }

    protected override void OnCompleted()
    {
        base.OnCompleted();
        OnSucceeded();
    }

    protected virtual void OnSucceeded()
    {
    }
}
