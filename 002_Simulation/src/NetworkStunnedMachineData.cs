internal struct NetworkStunnedMachineData
{
    public int machineId;
    public bool isStunned;

    public NetworkStunnedMachineData(int machineId, bool isStunned)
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
