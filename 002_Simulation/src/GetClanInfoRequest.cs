/*
 * Request that sends operation code 6 with an empty parameter dictionary.
 */
using ExitGames.Client.Photon;
using Svelto.ServiceLayer;

internal sealed class GetClanInfoRequest : SocialRequestBase, IServiceRequest, IAnswerOnComplete, IChangeAvatarServiceRequest
{
    public GetClanInfoRequest() : base(ObfuscatedStrings.GetString(1517074033), ObfuscatedStrings.GetString(1517132497), 0)
    {
    }

    protected override byte GetOperationCode()
    {
        return 6;
    }

    protected override OperationRequest BuildOperationRequest()
    {
        var operationRequest = new OperationRequest();
        operationRequest.Parameters = new System.Collections.Generic.Dictionary<byte, object>();
        // The code is read from GetOperationCode, so the two always agree.
        operationRequest.OperationCode = GetOperationCode();

        return operationRequest;
    }
}
