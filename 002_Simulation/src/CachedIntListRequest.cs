/*
 * Fetches a list of ids through a server operation and keeps the result in a process-wide static
 * cache. When the cache is already filled, Execute answers from it without sending anything.
 * Otherwise the base class sends the request built here, and the parsed response refills the
 * cache.
 */
using ExitGames.Client.Photon;
using System.Collections.Generic;

internal sealed class CachedIntListRequest : BoolOperationBase<List<int>>, IRequestMarker
{
    public CachedIntListRequest() : base(ObfuscatedStrings.GetString(1517074033), ObfuscatedStrings.GetString(1517126903), 3)
    {
    }

    protected override byte GetOperationCode()
    {
        return 118;
    }

    public override void Execute()
    {
        // A non-null cache means an earlier response or other code filled it, so the success
        // callback gets a copy and the operation completes with no request.
        if (ContainsResult())
        {
            if (GetAnswer() != null && GetAnswer().succeed != null)
            {
                GetAnswer().succeed(GetResult());
            }

            Complete();
        }
        else
        {
            base.Execute();
        }
    }

    protected override OperationRequest BuildOperationRequest()
    {
        var newRequest = new OperationRequest();
        newRequest.Parameters = new Dictionary<byte, object>();
        newRequest.OperationCode = GetOperationCode();

        if (GameStaticState.RequestLoadoutsAfterDeath)
        {
            List<int> currentLoadout = MultiprojectConstants.GetDefaultLoadout();
            newRequest.Parameters[ParameterCode.PlayerLoadout] = currentLoadout.ToArray();
        }

        return newRequest;
    }

    protected override List<int> ParseResponse(OperationResponse inResponse)
    {
        // Parameter 138 must hold an int array; the static cache is replaced with it, and the
        // caller receives a separate copy so changes to the returned list leave the cache alone.
        List<int> loadout = new List<int>((int[])inResponse.Parameters[138]);

        GameStaticState.RecentlyUsedIds = loadout;

        return GetResult();
    }

    bool ContainsResult()
    {
        return GameStaticState.RecentlyUsedIds != null;
    }

    List<int> GetResult()
    {
        return new List<int>(GameStaticState.RecentlyUsedIds);
    }
}
