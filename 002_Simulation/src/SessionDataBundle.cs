/// <summary>
/// Immutable holder of the bot dependency, feature toggle and clan maps (all read-only and keyed by
/// string) plus the player data result. The constructor's dependencies argument is stored as
/// botDependencies.
/// </summary>
internal sealed class SessionDataBundle
{
    public readonly Svelto.DataStructures.ReadOnlyDictionary<string, PlayerDataDependency> botDependencies;
    public readonly PlayerDataResult playerData;
    public readonly Svelto.DataStructures.ReadOnlyDictionary<string, FeatureToggle> featureToggles;
    public readonly Svelto.DataStructures.ReadOnlyDictionary<string, SocialServiceLayer.ClanInfo> clans;

    public SessionDataBundle(Svelto.DataStructures.ReadOnlyDictionary<string, PlayerDataDependency> dependencies
        , PlayerDataResult playerData
        , Svelto.DataStructures.ReadOnlyDictionary<string, FeatureToggle> featureToggles
        , Svelto.DataStructures.ReadOnlyDictionary<string, SocialServiceLayer.ClanInfo> clans)
    {
        this.botDependencies = dependencies;
        this.playerData = playerData;
        this.featureToggles = featureToggles;
        this.clans = clans;
    }
}
