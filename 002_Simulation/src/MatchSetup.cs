/// <summary>
/// Immutable match settings: the room roster, the current player count, the game mode, the player
/// cap, the privacy flag and the time limit, each set once in the constructor.
/// </summary>
internal sealed class MatchSetup
{
    public readonly SquadRoster room;
    public readonly int playerCount;
    public readonly GameModeType mode;
    public readonly int maxPlayers;
    public readonly bool isPrivate;
    public readonly int timeLimit;

    public MatchSetup(SquadRoster room, int playerCount, GameModeType mode, int maxPlayers, bool isPrivate, int timeLimit)
    {
        this.room = room;
        this.playerCount = playerCount;
        this.mode = mode;
        this.maxPlayers = maxPlayers;
        this.isPrivate = isPrivate;
        this.timeLimit = timeLimit;
    }
}
