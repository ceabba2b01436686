internal struct GameEventData
{
    public int id;
    public int targetId;
    public int targetMachineId;
    public bool isLocked;
    public Byte3 gridPosition;

    public GameEventData(int id, int targetId, int targetMachineId, bool isLocked, Byte3 gridPosition)
    {
        this.id = id;
        this.targetId = targetId;
        this.targetMachineId = targetMachineId;
        this.isLocked = isLocked;
        this.gridPosition = gridPosition;
    }
}
