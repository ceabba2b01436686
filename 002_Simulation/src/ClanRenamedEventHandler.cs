/*
 * Handles the ClanRenamed social event: GetEventCode binds the handler to that code, and
 * OnEventReceived reads three strings and broadcasts them together as one ClanRenameData.
 */
using SocialServiceLayer.Photon;

internal sealed class ClanRenamedEventHandler : SocialEventRequestBase<ClanRenameData>, 
    IEventListener,
    IEventHandler3<ClanRenameData>,
    IDisposableEventHandler
{
    public ClanRenamedEventHandler()
    {
    }

    public override SocialEventCode GetEventCode()
    {
        return SocialEventCode.ClanRenamed;
    }

    /// <summary>
    /// Handles the clan renaming
    /// </summary>
    protected override void OnEventReceived(ExitGames.Client.Photon.EventData socialEvent)
    {
        // Keys 31, 44 and 1 supply the constructor arguments in order; a null value passes
        // through, but a non-string value makes its cast throw.
        string clanName = (string)socialEvent.Parameters[31];
        string oldClanName = (string)socialEvent.Parameters[44];
        string newClanName = (string)socialEvent.Parameters[1];
        Broadcast(new ClanRenameData(clanName, oldClanName, newClanName));
    }
}
