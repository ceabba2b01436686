/*
 * Publishes player data into the static SessionCache.PlayerDependencies. Inject must run before
 * Execute, or Execute stores null.
 */
using Svelto.DataStructures;
using Svelto.ServiceLayer;

internal sealed class SetPlayerDataRequest : IServiceRequest<ReadOnlyDictionary<string, PlayerDataDependency>>, IPlayerDataLoadedRequest
{
    private ReadOnlyDictionary<string, PlayerDataDependency> _playerData;

    public void Inject(ReadOnlyDictionary<string, PlayerDataDependency> playerData)
    {
        _playerData = playerData;
    }

    public void Execute()
    {
        SessionCache.PlayerDependencies = _playerData;
    }
}
