/*
 * Fetches three server flags under operation code 122 and caches them as nullable values in
 * GameStaticState. Execute answers locally once all three are cached and otherwise asks the
 * server. Refresh clears them, so the next Execute goes to the server again. Both the cached path
 * and errors call Complete.
 */
using ExitGames.Client.Photon;
using Svelto.ServiceLayer;
using System.Collections.Generic;

internal sealed class StatusFlagsRequest : BoolOperationBase<ServiceStatusEvent>, IServiceRequest, IAnswerOnComplete<ServiceStatusEvent>, SettingsRequest
{
    public StatusFlagsRequest() : base(ObfuscatedStrings.GetString(1517084299), ObfuscatedStrings.GetString(1517130486), (byte)0)
    {
    }

    void SettingsRequest.Refresh()
    {
        GameStaticState.IsTrainingMode = null;
        GameStaticState.IsOfflineMode = null;
        GameStaticState.IsBetaBuild = null;
    }

    [System.Runtime.CompilerServices.SpecialName]
    protected override byte GetOperationCode()
    {
        return 122;
    }

    public override void Execute()
    {
        // Any one flag still null is enough to send the request.
        if (GameStaticState.IsTrainingMode.HasValue)
        {
            if (GameStaticState.IsOfflineMode.HasValue)
            {
                if (GameStaticState.IsBetaBuild.HasValue)
                {
                    if (this.GetAnswer() != null && this.GetAnswer().succeed != null)
                    {
                        var obj = new ServiceStatusEvent(GameStaticState.IsBetaBuild.Value, GameStaticState.IsOfflineMode.Value, GameStaticState.IsTrainingMode.Value);
                        this.GetAnswer().succeed(obj);
                    }
                    this.Complete();
                    return;
                }
            }
        }
        base.Execute();
    }

    protected override OperationRequest BuildOperationRequest()
    {
        return new OperationRequest
        {
            OperationCode = this.GetOperationCode(),
            Parameters = new Dictionary<byte, object>()
        };
    }

    protected override ServiceStatusEvent ParseResponse(OperationResponse response)
    {
        // Key 140 is beta, 141 is training and 142 is offline. A missing key or a non-bool value
        // throws on the cast.
        bool result = (bool)((Dictionary<byte, object>)response.Parameters)[(byte)140];
        bool result2 = (bool)((Dictionary<byte, object>)response.Parameters)[(byte)141];
        bool result3 = (bool)((Dictionary<byte, object>)response.Parameters)[(byte)142];
        GameStaticState.IsTrainingMode = result2;
        GameStaticState.IsOfflineMode = result3;
        GameStaticState.IsBetaBuild = result;
        // ServiceStatusEvent takes beta, offline and training in that order, matching the cached
        // path in Execute.
        var data = new ServiceStatusEvent(result, result3, result2);
        return data;
    }

    protected override void OnError(System.Exception ex)
    {
        // Complete runs before the base error handling, so the request counts as finished even on
        // error.
        this.Complete();
        base.OnError(ex);
    }
}
