/*
 * Svelto ECS node that adds a single ControlState value to NodeWithID.
 */
using Svelto.ECS;

sealed class PlayerNode7 : NodeWithID
{
    public ControlState payload;
}
