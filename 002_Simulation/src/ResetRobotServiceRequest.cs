internal sealed class ResetRobotServiceRequest : BoolOperationBase<uint>, Svelto.ServiceLayer.IServiceRequest, Svelto.ServiceLayer.IAnswerOnComplete<uint>, Svelto.ServiceLayer.IServiceRequest<ResetRobotInput>, ResetRobotRequest
{
    private ResetRobotInput _input;

    public ResetRobotServiceRequest() : base(ObfuscatedStrings.GetString(1517084299), ObfuscatedStrings.GetString(1517132720), 0)
    {
    }

    [System.Runtime.CompilerServices.SpecialName]
    protected override byte __n9b008ccc12e2470d44a10799()
    {
        return 128;
    }

    public void Inject(ResetRobotInput payload)
    {
        this._input = payload;
    }

    protected override ExitGames.Client.Photon.OperationRequest __n5225dcb109fe254c3013f70e()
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
            OperationCode = this.__n9b008ccc12e2470d44a10799()
        };
    }

    protected override void __na23bb4b0745c2a3919e15fc4(System.Exception exception)
    {
        this.ajch();
        base.__na23bb4b0745c2a3919e15fc4(exception);
    }

    protected override uint ParseResponse(ExitGames.Client.Photon.OperationResponse response)
    {
        System.Convert.ToBoolean(Services.Web.Photon.WebServicesParameterCode.ResetTutorialRobotRequestResult);
        uint result = (uint)System.Convert.ToInt32(response.Parameters[48]);
        GameStaticState.EntityLookup[result].Model = null;
        GameStaticState.EntityLookup[result].Payload = null;
        GameStaticState.EntityLookup[result].Layout = null;
        GameStaticState.EntityLookup[result].MovementCategories = null;
        return result;
    }
}
