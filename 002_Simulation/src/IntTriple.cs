using Svelto.ECS;

internal sealed class IntTriple
{
    public int ackq = 0;
    public int ackr = 0;
    public int acks = 0;
}
