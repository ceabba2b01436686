/*
 * Engine that accepts only SimulationStateNode. On Add it looks up WeaponStatsData in weaponStats
 * by the group id of the node's item descriptor and calls ApplyStats, which sets the status
 * component's maximum to 1000. Remove does nothing.
 */
using System;
using Svelto.ECS;

sealed class WeaponStatsEngine2 : WeaponStatsLoader, IEngine, INodesEngine, INodeEngine<INode>
{
    public Type[] AcceptedNodes()
    {
        return new Type[] { typeof(SimulationStateNode) };
    }

    public void Add(INode obj)
    {
        SimulationStateNode node = obj as SimulationStateNode;
        WeaponStatsData stats = weaponStats[EntityGroupMapper.GetGroupId(node.pathComponent.itemDescriptor)];
        ApplyStats(node, stats);
    }

    public void Remove(INode obj)
    {
    }

    void ApplyStats(SimulationStateNode node, WeaponStatsData stats)
    {
        node.statusComponent.SetMaxValue(1000f);
    }
}
