/*
 * Request whose constructor passes every argument unchanged to its base, and which always reports
 * itself invalid.
 */
using ExitGames.Client.Photon;
using LobbyServiceLayer.Photon;

internal sealed class SimpleRequest : ces
{
    public SimpleRequest(string battleProtocolVersion, bool allowLocalPrediction, bool isNewZone, bool serverPushbackDisable, string gameString, bool demoMode, string botAi, ChatColourKey battleType) : base(battleProtocolVersion, allowLocalPrediction, isNewZone, serverPushbackDisable, gameString, demoMode, botAi, battleType)
    {
    }

    /// <summary>
    /// Returns false for every instance, whatever arguments it was built with.
    /// </summary>
    public override bool IsValid()
    {
        return false;
    }
}
