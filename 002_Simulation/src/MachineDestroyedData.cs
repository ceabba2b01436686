internal sealed class MachineDestroyedData
{
    public int id;

    public MachineDestroyedData(int id)
    {
        this.id = id;
    }
}
