/*
 * Service request that fetches brawl settings for the client: it sends operation 134 with an empty
 * parameter set and turns the response into a GetBrawlRequestResult.
 */
using System.Collections.Generic;

using ExitGames.Client.Photon;

using Services;
using Services.Web.Photon;

internal sealed class GetBrawlClientRequest : ServiceRequestBase<GetBrawlRequestResult>, BrawlRequest
{
    /// <summary>
    /// Becomes true only after ParseResponse finishes without throwing.
    /// </summary>
    public bool isDone { get; private set; }

    public GetBrawlClientRequest() : base(ObfuscatedStrings.GetString(1517074033), ObfuscatedStrings.GetString(1517127123), 0) {}

    protected override byte GetOperationCode()
    {
        return 134;
    }

    protected override OperationRequest BuildOperationRequest()
    {
        var operationRequest = new OperationRequest();
        operationRequest.OperationCode = GetOperationCode();

        Dictionary<byte, object> Parameters = new Dictionary<byte, object>();

        operationRequest.Parameters = Parameters;
        return operationRequest;
    }

    protected override GetBrawlRequestResult ParseResponse(OperationResponse operationResponse)
    {
        GetBrawlRequestResult reply;

        // Response key 152 is read for every response; key 153 is read only when those parameters
        // are not locked, so a locked brawl gives a result with null details.
        var brawlClientParameters = BrawlClientParameters.Deserialise((Hashtable)operationResponse[152]);

        if (!brawlClientParameters.IsLocked)
        {
            var brawlDetails = BrawlClientDetailsParameters.Deserialise((Hashtable)operationResponse[153]);
            reply = new GetBrawlRequestResult(brawlClientParameters, brawlDetails);
        }
        else
        {
            reply = new GetBrawlRequestResult(brawlClientParameters, null);
        }

        isDone = true;
        return reply;
    }

    /// <summary>
    /// Lets outside code run the base class's OnFinished for this request.
    /// </summary>
    internal void CompleteRequest()
    {
        OnFinished();
    }
}
