using System.Collections.Generic;
using ChatServiceLayer.Photon;
using ExitGames.Client.Photon;
using Svelto.ServiceLayer;

internal sealed class UpdateProfileRequest : DelayedFallbackTask, IServiceRequest, IAnswerOnComplete, IServiceRequest<StatsData>, IStatsRequest3
{
    private StatsData _data;

    public UpdateProfileRequest() : base(ObfuscatedStrings.GetString(1517074033), ObfuscatedStrings.GetString(1517075048), 0)
    {
    }

    protected override byte GetOperationCode()
    {
        return (byte)ChatOperationCode.AddOrUpdateSanction;
    }

    public void Inject(StatsData data)
    {
        _data = data;
    }

    protected override OperationRequest BuildOperationRequest()
    {
        var parameters = new Dictionary<byte, object>();
        parameters[(byte)ChatParameterCode.UserName] = _data.UserName;
        parameters[(byte)ChatParameterCode.Type] = _data.Type;
        parameters[(byte)ChatParameterCode.Duration] = _data.Duration;
        return new OperationRequest { OperationCode = GetOperationCode(), Parameters = parameters };
    }
}
