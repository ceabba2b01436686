using System;
using System.Collections.Generic;
using ExitGames.Client.Photon;
using Services.Web.Photon;
using Svelto.ServiceLayer;

internal sealed class cco : ServiceRequestBase<UnitVitals>, IServiceRequest, IAnswerOnComplete<UnitVitals>, CubeCatalogRequest
{
    public cco() : base(ObfuscatedStrings.GetString(1517074033), ObfuscatedStrings.GetString(1517128164), 3)
    {
    }

    protected override byte GetOperationCode()
    {
        return (byte)WebServicesOperationCode.LoadCurrentLeagueAndStars;
    }

    protected override OperationRequest BuildOperationRequest()
    {
        return new OperationRequest { OperationCode = GetOperationCode(), Parameters = new Dictionary<byte, object>() };
    }

    protected override UnitVitals ParseResponse(OperationResponse response)
    {
        Dictionary<byte, object> parameters = response.Parameters;
        uint league = Convert.ToUInt32(parameters[1]);
        uint stars = Convert.ToUInt32(parameters[2]);
        bool playedBefore = Convert.ToBoolean(parameters[3]);
        uint maxLeague = parameters.ContainsKey(4) ? Convert.ToUInt32(parameters[4]) : league;
        return new UnitVitals(league, stars, playedBefore, maxLeague);
    }
}
