internal sealed class cxz
{
    public int agki;

    public void agkj(int machineId)
    {
        agki = machineId;
    }
}
