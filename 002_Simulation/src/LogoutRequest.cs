/*
 * Social request that sends operation 37 with the name given to Inject under parameter key 31. Its
 * response drops that name's entry from the social result cache before base handling, and then
 * marks the request done.
 */
using System.Collections.Generic;
using ExitGames.Client.Photon;
using Svelto.ServiceLayer;
using Svelto.Tasks;

internal sealed class LogoutRequest : SocialRequestBase, IServiceRequest<string>, ILogoutRequest
{
    public LogoutRequest() : base(ObfuscatedStrings.GetString(1517148353), ObfuscatedStrings.GetString(1517148318), 0)
    {
    }

    public bool isDone
    {
        get
        {
            return done;
        }
    }

    private void SetDone(bool a)
    {
        done = a;
    }

    [System.Runtime.CompilerServices.SpecialName]
    protected override byte GetOperationCode()
    {
        return 37;
    }

    protected override OperationRequest BuildOperationRequest()
    {
        Dictionary<byte, object> parameters;
        Dictionary<byte, object> dictionary = new Dictionary<byte, object>();
        dictionary.Add(31, targetName);
        parameters = dictionary;
        return new OperationRequest { OperationCode = GetOperationCode(), Parameters = parameters };
    }

    public void Inject(string a)
    {
        // Must run before the request is built and before the response arrives, since both read
        // targetName.
        targetName = a;
    }

    protected override void HandleResponse(OperationResponse a)
    {
        if (SocialCache.resultCache.ContainsKey(targetName))
        {
            SocialCache.resultCache.Remove(targetName);
        }
        base.HandleResponse(a);
        // Done is set only after the base handler returns, so if that handler throws, isDone stays
        // false.
        SetDone(true);
    }

    private string targetName;

    private bool done;
}
