/*
 * Svelto ECS node that adds loadout settings and movement data to NodeWithID.
 */
using Svelto.ECS;

sealed class LoadoutNode : NodeWithID
{
    public LoadoutSettings loadout;
    public MovementData itemData;
}
