/// <summary>
/// Immutable pair of a string key and a PartyPopupMenuItems value, both fixed at construction.
/// </summary>
internal sealed class PartyMenuEntry
{
    public readonly string key;
    public readonly PartyPopupMenuItems partyPopupItem;

    public PartyMenuEntry(string key, PartyPopupMenuItems partyPopupItem)
    {
        this.key = key;
        this.partyPopupItem = partyPopupItem;
    }
}
