using System;
using System.Collections.Generic;
using ExitGames.Client.Photon;
using Services.Web.Photon;
using Svelto.ServiceLayer;

internal sealed class bgp : ServiceRequestBase<LeagueResult>, IServiceRequest, IAnswerOnComplete<LeagueResult>, dua
{
    public bgp() : base(ObfuscatedStrings.GetString(1517074033), ObfuscatedStrings.GetString(1517128164), 3)
    {
    }

    protected override byte GetOperationCode()
    {
        return (byte)WebServicesOperationCode.LoadLastGameLeagueChange;
    }

    protected override OperationRequest BuildOperationRequest()
    {
        return new OperationRequest { OperationCode = GetOperationCode(), Parameters = new Dictionary<byte, object>() };
    }

    protected override LeagueResult ParseResponse(OperationResponse response)
    {
        Dictionary<byte, object> parameters = response.Parameters;
        bool hasPreviousResult = Convert.ToBoolean(parameters[5]);
        if (!hasPreviousResult)
        {
            return new LeagueResult(0, 0, Convert.ToUInt32(parameters[3]), Convert.ToUInt32(parameters[4]), false, false, 0);
        }
        return new LeagueResult(Convert.ToUInt32(parameters[1]), Convert.ToUInt32(parameters[2]), Convert.ToUInt32(parameters[3]), Convert.ToUInt32(parameters[4]), true, Convert.ToBoolean(parameters[6]), Convert.ToDouble(parameters[7]));
    }
}
