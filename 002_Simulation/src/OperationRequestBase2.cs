using ExitGames.Client.Photon;

internal abstract class OperationRequestBase2 : NetworkTaskBase
{
    protected OperationRequestBase2(string errorTitle, string errorBody, int requestFlags) : base(errorTitle, errorBody, requestFlags)
    {
    }

    public override void OnOperationResponse(OperationResponse response)
    {
        HandleResponse(response);
    }

    public new virtual void HandleResponse(OperationResponse response)
    {
        base.HandleResponse(response);
    }
}
