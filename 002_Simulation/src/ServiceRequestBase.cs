internal abstract class ServiceRequestBase<T> : ParsedRequestBase<T>
{
    protected ServiceRequestBase(string errorTitle, string errorBody, int requestFlags) : base(errorTitle, errorBody, requestFlags)
    {
    }

    public override void Execute()
    {
        ServiceHub.GetInstance().Publish(new BusMessage(this));
    }

    public void ClearCache()
    {
    }
}
