using System;
using System.Collections.Generic;
using ExitGames.Client.Photon;
using Services.Web.Photon;
using Svelto.ServiceLayer;
using Svelto.Tasks;

internal sealed class bhg : BoolOperationBase<TimedEventInfo>, IServiceRequest, IAbstractTask, ITask, IAnswerOnComplete<TimedEventInfo>, RadiusRequest
{
    public bhg() : base(ObfuscatedStrings.GetString(1517074033), ObfuscatedStrings.GetString(1517128164), 3)
    {
    }

    public override void Execute()
    {
        if (GameStaticState.NetworkClock != null)
        {
            if (GetAnswer() != null && GetAnswer().succeed != null)
            {
                GetAnswer().succeed(GameStaticState.NetworkClock);
            }
            Complete();
            return;
        }
        base.Execute();
    }

    protected override byte GetOperationCode()
    {
        return (byte)WebServicesOperationCode.GetGameClientSettings;
    }

    protected override OperationRequest BuildOperationRequest()
    {
        return new OperationRequest { OperationCode = GetOperationCode(), Parameters = new Dictionary<byte, object>() };
    }

    protected override TimedEventInfo ParseResponse(OperationResponse response)
    {
        Dictionary<byte, object> parameters = response.Parameters;
        float duration = Convert.ToSingle(parameters[1]);
        uint count = Convert.ToUInt32(parameters[2]);
        float cooldown = Convert.ToSingle(parameters[3]);
        float radius = Convert.ToSingle(parameters[4]);
        uint cost = Convert.ToUInt32(parameters[5]);
        DateTime startTime = parameters.ContainsKey(6) ? new DateTime(Convert.ToInt64(parameters[6]), DateTimeKind.Utc) : DateTime.UtcNow;
        GameStaticState.NetworkClock = new TimedEventInfo(duration, count, cooldown, radius, cost, startTime);
        return GameStaticState.NetworkClock;
    }
}
