/*
 * Fetches the level name array from the server once and caches it in GameStaticState.LevelNames,
 * so later executions answer from the cache.
 */
using Svelto.ServiceLayer;
using Svelto.Tasks;
using UnityEngine;

internal sealed class ServerStringArrayRequest : ArrayRequestBase<string[]>, Svelto.ServiceLayer.IServiceRequest, Svelto.ServiceLayer.IAnswerOnComplete<string[]>, IStringArrayResponse
{
    public ServerStringArrayRequest() : base(ObfuscatedStrings.GetString(1517074532), ObfuscatedStrings.GetString(1517074485), 0)
    {
    }
    public override void Execute()
    {
        // Any non-null cache, even an empty array, skips the network round trip and succeeds at
        // once.
        if (GameStaticState.LevelNames != null)
        {
            this.GetAnswer().succeed(GameStaticState.LevelNames);
            return;
        }
        base.Execute();
    }
    [System.Runtime.CompilerServices.SpecialName]
    protected override byte GetOperationCode()
    {
        return 13;
    }
    protected override ExitGames.Client.Photon.OperationRequest BuildOperationRequest()
    {
        return new ExitGames.Client.Photon.OperationRequest();
    }
    /// <summary>
    /// Reads parameter key 20 and stores it before returning; this is what fills the cache that
    /// Execute checks.
    /// </summary>
    protected override string[] ParseResponse(ExitGames.Client.Photon.OperationResponse a)
    {
        GameStaticState.LevelNames = (string[])a.Parameters[20];
        return GameStaticState.LevelNames;
    }
}
