internal struct MachineStunnedData
{
    public int machineId;
    public bool isStunned;

    public MachineStunnedData(int machineId, bool isStunned)
    {
        this.machineId = machineId;
        this.isStunned = isStunned;
    }

    public void SetValues(int machineId, bool isStunned)
    {
        this.machineId = machineId;
        this.isStunned = isStunned;
    }
}
