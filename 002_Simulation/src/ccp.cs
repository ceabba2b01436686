internal struct ccp
{
    public bool isInvisible;
    public int machineId;
    public float value;

    public void aapa(bool isInvisible, int machineId, float value)
    {
        this.isInvisible = isInvisible;
        this.machineId = machineId;
        this.value = value;
    }
}
