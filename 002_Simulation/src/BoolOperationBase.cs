internal abstract class BoolOperationBase<T> : ParsedRequestBase<T>
{
    protected BoolOperationBase(string errorTitle, string errorBody, int requestFlags) : base(errorTitle, errorBody, requestFlags)
    {
    }

    public override void Execute()
    {
        ServiceHub.GetInstance().Publish(new BusMessage(this));
    }
}
