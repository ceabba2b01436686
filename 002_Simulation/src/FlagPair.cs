/// <summary>
/// Holds two flags: whether the game was won and whether a confirmation was needed.
/// </summary>
internal sealed class FlagPair
{
    public FlagPair(bool hasWon, bool hadToConfirm)
    {
        this.hasWon = hasWon;
        this.hadToConfirm = hadToConfirm;
    }

    public bool hasWon;

    public bool hadToConfirm;
}
