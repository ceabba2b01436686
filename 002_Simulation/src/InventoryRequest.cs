/*
 * Service request that sends the ids of owned cores and, on completion, copies those same ids into
 * GameStaticState.PendingIndices. Inject must be called before the request is built, because both
 * the build step and the response step read the injected holder.
 */
using System.Collections.Generic;
using ExitGames.Client.Photon;
using System.Linq;
using Svelto.ServiceLayer;

internal sealed class InventoryRequest:ConnectionRequestBase<IdListHolder>, IServiceRequest, IAnswerOnComplete<IdListHolder>, IServiceRequest<IdListHolder>, IDataRequest
{
    IdListHolder _ownedProtoniumCores;

    public InventoryRequest() : base(ObfuscatedStrings.GetString(1517074033), ObfuscatedStrings.GetString(1517132429), 0)
    {
       
    }
    protected override byte GetOperationCode()
    {
        return 114;
    }

    public void Inject(IdListHolder ownedProtoniumCores)
    {
        _ownedProtoniumCores = ownedProtoniumCores;
    }

    protected override OperationRequest BuildOperationRequest()
    {
        OperationRequest operationRequest = new OperationRequest();
        operationRequest.Parameters = new Dictionary<byte, object>();
        // Copies the ids into an array and stores it under parameter key 58.
        int[] intArray = _ownedProtoniumCores.GetIds().ToArray();
        operationRequest.Parameters[58] = intArray;
        operationRequest.OperationCode = GetOperationCode();

        return operationRequest;
    }

    protected override IdListHolder ParseResponse(OperationResponse operationResponse)
    {
        // Does not read the response; the pending list is cleared and refilled from the ids that
        // were sent, and the injected holder is returned as the result.
        GameStaticState.PendingIndices.Clear();
        GameStaticState.PendingIndices.AddRange(_ownedProtoniumCores.GetIds());
        return _ownedProtoniumCores;
    }
}
