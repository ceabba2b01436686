internal abstract class ServiceRequestBase2<T> : ParsedRequestBase<T>
{
    protected ServiceRequestBase2(string errorTitle, string errorBody, int requestFlags) : base(errorTitle, errorBody, requestFlags)
    {
    }

    public override void Execute()
    {
        NetworkSession.GetInstance().pkc(new BusMessage(this));
    }
}
