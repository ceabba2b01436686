internal struct ClockAwardData
{
    public int targetId;
    public int playerId;
    public uint amount;
    public CategoryKind category;

    public ClockAwardData(int targetId, int playerId, uint amount, CategoryKind category)
    {
        this.targetId = targetId;
        this.playerId = playerId;
        this.amount = amount;
        this.category = category;
    }
}
