/// <summary>
/// Sends Photon operation code 128 with the injected input's abzm value, as an Int32, under
/// parameter 148. The response's parameter 48 is read as an entity id. Inject must run before
/// BuildOperationRequest. Parsing clears the Model, Payload, Layout and MovementCategories of that
/// id's GameStaticState.EntityLookup entry, then returns the id.
/// </summary>
internal sealed class ResetRobotServiceRequest : BoolOperationBase<uint>, Svelto.ServiceLayer.IServiceRequest, Svelto.ServiceLayer.IAnswerOnComplete<uint>, Svelto.ServiceLayer.IServiceRequest<ResetRobotInput>, ResetRobotRequest
{
    private ResetRobotInput _input;

    public ResetRobotServiceRequest() : base(ObfuscatedStrings.GetString(1517084299), ObfuscatedStrings.GetString(1517132720), 0)
    {
    }

    [System.Runtime.CompilerServices.SpecialName]
    protected override byte GetOperationCode()
    {
        return 128;
    }

    public void Inject(ResetRobotInput payload)
    {
        this._input = payload;
    }

    protected override ExitGames.Client.Photon.OperationRequest BuildOperationRequest()
    {
        return new ExitGames.Client.Photon.OperationRequest
        {
            Parameters = new System.Collections.Generic.Dictionary<byte, object>
            {
                {
                    148,
                    System.Convert.ToInt32(this._input.abzm)
                }
            },
            OperationCode = this.GetOperationCode()
        };
    }

    protected override void OnError(System.Exception exception)
    {
        this.Complete();
        base.OnError(exception);
    }

    protected override uint ParseResponse(ExitGames.Client.Photon.OperationResponse response)
    {
        System.Convert.ToBoolean(Services.Web.Photon.WebServicesParameterCode.ResetTutorialRobotRequestResult);
        // The value is converted to Int32 and then cast to uint, so a negative value wraps to a
        // large id.
        uint result = (uint)System.Convert.ToInt32(response.Parameters[48]);
        GameStaticState.EntityLookup[result].Model = null;
        GameStaticState.EntityLookup[result].Payload = null;
        GameStaticState.EntityLookup[result].Layout = null;
        GameStaticState.EntityLookup[result].MovementCategories = null;
        return result;
    }
}
