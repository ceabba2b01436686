using System.Collections.Generic;

using Svelto.ServiceLayer;
using Svelto.Context;
using Svelto.ECS;

using Hashtable = ExitGames.Client.Photon.Hashtable;

internal sealed class PlayerStatsRequest : ConnectionRequestBase<GridPosition>, IServiceRequest, IServiceRequest<int>, IAnswerOnComplete<GridPosition>, IStatsRequest2
{
    private const byte IdParameter = 94;
    private const byte DataParameter = 96;

    int roomId = 0;
    public PlayerStatsRequest() : base(ObfuscatedStrings.GetString(1517084299), ObfuscatedStrings.GetString(1517058718), 0)
    {
    }

    protected override byte GetOperationCode()
    {
        return (byte)91;
    }
    public void Inject(int id)
    {
        roomId = id;
    }
    protected override ExitGames.Client.Photon.OperationRequest BuildOperationRequest()
    {
        var request = new ExitGames.Client.Photon.OperationRequest();
        request.OperationCode = GetOperationCode();
        request.Parameters = new Dictionary<byte, object>();
        request.Parameters[IdParameter] = roomId;

        return request;
    }
    protected override GridPosition ParseResponse(ExitGames.Client.Photon.OperationResponse operationResponse)
    {
        Hashtable _resultTable = operationResponse.Parameters[DataParameter] as Hashtable;
        GridPosition result = new GridPosition();
        result.X = (int)_resultTable[ObfuscatedStrings.GetString(1517125811)];
        result.Y = (int)_resultTable[ObfuscatedStrings.GetString(1517125794)];
        return result;
    }
}
