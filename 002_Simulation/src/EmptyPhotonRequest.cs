/*
 * Sends Photon operation 109 with an empty, non-null parameter dictionary and reads nothing back.
 * ParseResponse returns default(PhotonResult), so the answer carries no data from the server
 * whatever the reply contains.
 */
using System.Collections.Generic;
using ExitGames.Client.Photon;
using Svelto.ServiceLayer;

internal sealed class EmptyPhotonRequest : ConnectionRequestBase<PhotonResult>, IServiceRequest, IAnswerOnComplete<PhotonResult>, IRequestMarker5
{
    public EmptyPhotonRequest() : base(ObfuscatedStrings.GetString(1517084299), ObfuscatedStrings.GetString(1517126384), 0)
    {
    }

    protected override byte GetOperationCode()
    {
        return 109;
    }

    protected override OperationRequest BuildOperationRequest()
    {
        return new OperationRequest
        {
            OperationCode = GetOperationCode(),
            Parameters = new Dictionary<byte, object>()
        };
    }

    protected override PhotonResult ParseResponse(OperationResponse operationResponse)
    {
        return default(PhotonResult);
    }
}
