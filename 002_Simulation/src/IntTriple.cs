using Svelto.ECS;

internal sealed class IntTriple
{
    public int rp = 0;
    public int kp = 0;
    public int gromode = 0;
}
