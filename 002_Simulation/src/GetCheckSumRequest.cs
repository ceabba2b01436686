using System;
using System.Collections;
using System.Collections.Generic;
using ExitGames.Client.Photon;
using Services.Web.Photon;
using Svelto.ServiceLayer;

internal sealed class GetCheckSumRequest : ServiceRequestBase<long>, IServiceRequest, IAnswerOnComplete<long>, GetCheckSum
{
    public GetCheckSumRequest() : base(ObfuscatedStrings.GetString(1517074033), ObfuscatedStrings.GetString(1517128164), 3)
    {
    }

    protected override byte GetOperationCode()
    {
        return (byte)WebServicesOperationCode.LoadWallet;
    }

    protected override OperationRequest BuildOperationRequest()
    {
        return new OperationRequest { OperationCode = GetOperationCode(), Parameters = new Dictionary<byte, object>() };
    }

    protected override long ParseResponse(OperationResponse response)
    {
        object value = response.Parameters[1];
        IList list = value as IList;
        return Convert.ToInt64(list == null ? value : list[0]);
    }
}
