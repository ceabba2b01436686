internal abstract class ServiceRequestBase2<T> : ParsedRequestBase<T>
{
    protected ServiceRequestBase2(string errorTitle, string errorBody, int requestFlags) : base(errorTitle, errorBody, requestFlags)
    {
    }

    protected override T ParseResponse(ExitGames.Client.Photon.OperationResponse response)
    {
        return (T)System.Convert.ChangeType(ReadReturnCode(response), typeof(T));
    }

    public override void Execute()
    {
        NetworkSession.GetInstance().pkc(new BusMessage(this));
    }
}
