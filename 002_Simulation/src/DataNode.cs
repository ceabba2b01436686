/*
 * ECS node that carries one yf value in its Data field alongside the node ID inherited from
 * NodeWithID.
 */
using Svelto.ECS;

internal sealed class DataNode : NodeWithID
{
    public yf Data;
}
