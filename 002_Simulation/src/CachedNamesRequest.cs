/*
 * Fetches a case-insensitive set of strings using operation code 8, and caches the server's answer
 * in GameStaticState.UnlockedTags. Execute checks that cache first, and only when it is null does
 * the base request run. That request sends a bare operation and parses parameter 15 as a string
 * array. Every later execution then answers locally, without a network round trip.
 */
using ExitGames.Client.Photon;

internal sealed class CachedNamesRequest : ArrayRequestBase<System.Collections.Generic.HashSet<string>>, FriendNamesRequest
{
    public CachedNamesRequest() : base(ObfuscatedStrings.GetString(1517074033), ObfuscatedStrings.GetString(1517075311), 0) { }

    protected override byte GetOperationCode() { return 8; }

    public override void Execute()
    {
		if (GameStaticState.UnlockedTags != null)
        {
            // Each caller gets its own copy of the cached set, so mutating the answer cannot
            // change the cache. If no answer or success callback is attached, this path does
            // nothing.
            if (GetAnswer() != null && GetAnswer().succeed != null)
                GetAnswer().succeed(new System.Collections.Generic.HashSet<string>(GameStaticState.UnlockedTags, System.StringComparer.InvariantCultureIgnoreCase));
        }
        else
        {
            base.Execute ();
        }
    }

    protected override OperationRequest BuildOperationRequest() { return new OperationRequest(){ OperationCode = GetOperationCode() }; }

    protected override System.Collections.Generic.HashSet<string> ParseResponse(OperationResponse response) 
    {
        string[] friends = (string[])response.Parameters[(byte)15];
		// The cache is filled as a side effect of parsing, before the copy is returned to the
		// caller.
		GameStaticState.UnlockedTags = new System.Collections.Generic.HashSet<string>(friends, System.StringComparer.InvariantCultureIgnoreCase);

        return new System.Collections.Generic.HashSet<string>(GameStaticState.UnlockedTags, System.StringComparer.InvariantCultureIgnoreCase);    
    }
};
