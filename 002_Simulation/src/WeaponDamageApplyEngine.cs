/*
 * Engine that, when a PlayerNode6 node is added, looks up weapon stats by the group id of the
 * actor's item descriptor and copies the radius and plasma timing values onto the node's damage
 * curve. Removing a node does nothing.
 */
using Svelto.ECS;

internal sealed class WeaponDamageApplyEngine : WeaponStatsLoader, IEngine, INodesEngine, INodeEngine<INode>
{
    public WeaponDamageApplyEngine()
    {
    }

    public System.Type[] AcceptedNodes()
    {
        return new System.Type[] { typeof(PlayerNode6) };
    }

    public void Add(INode node)
    {
        PlayerNode6 enginesEntity = node as PlayerNode6;

        ItemDescriptor itemDescriptor = enginesEntity.actorInput.itemDescriptor;
        // The item descriptor is mapped to a group id, and that id selects which stats entry is
        // applied.
        WeaponStatsData statsData = weaponStats[EntityGroupMapper.GetGroupId(itemDescriptor)];
        SetDamageData(enginesEntity, statsData);
    }

    public void Remove(INode node)
    {
    }

    private void SetDamageData(
      PlayerNode6 enginesNode,
      WeaponStatsData statsData)
    {
        DamageCurve inflictor = enginesNode.damageCurve;

        SetDamageCurve(inflictor, statsData);
    }

    private void SetDamageCurve(DamageCurve inflictor, WeaponStatsData statsData)
    {
        inflictor.SetDamageRadius(statsData.damageRadius);
        inflictor.SetMaxDamageRadius(statsData.damageRadius);
        inflictor.SetStartingRadiusScale(statsData.plasmaStartingRadiusScale);
        inflictor.SetTimeToFullDamage(statsData.plasmaTimeToFullDamage);
    }
}
