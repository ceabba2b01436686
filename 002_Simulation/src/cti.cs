using System;
using System.Collections;
using System.Collections.Generic;
using ExitGames.Client.Photon;
using Services.Web.Photon;
using Svelto.ServiceLayer;

internal sealed class cti : ServiceRequestBase<uint[]>, IServiceRequest, IAnswerOnComplete<uint[]>, FetchItemIdsRequest
{
    public cti() : base(ObfuscatedStrings.GetString(1517074033), ObfuscatedStrings.GetString(1517128164), 3)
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

    protected override uint[] ParseResponse(OperationResponse response)
    {
        object values = response.Parameters[1];
        IList list = values as IList;
        if (list == null)
        {
            return new uint[] { Convert.ToUInt32(values) };
        }
        uint[] result = new uint[list.Count];
        for (int i = 0; i < list.Count; i++)
        {
            result[i] = Convert.ToUInt32(list[i]);
        }
        return result;
    }
}
