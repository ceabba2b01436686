/// <summary>
/// When a vs node is added, this engine looks up weapon stats under the group id of node.kgb's item
/// descriptor. It copies the aeroflak values into the node's WeaponDefinition (node.kgc) and into
/// the buff fields on node.kgd. Stats are applied once per added node, and Remove does nothing.
/// </summary>
internal sealed class AeroflakStatsEngine : WeaponStatsLoader, Svelto.ECS.IEngine, Svelto.ECS.INodesEngine, Svelto.ECS.INodeEngine<Svelto.ECS.INode>
{
    public System.Type[] AcceptedNodes()
    {
        return new System.Type[] { typeof(vs) };
    }

    public void Add(Svelto.ECS.INode obj)
    {
        // A node that is not a vs becomes null here and fails at the next line.
        var node = (obj as vs);

        // The indexer on weaponStats throws if this group id has no entry.
        WeaponStatsData stats = weaponStats[EntityGroupMapper.GetGroupId(node.kgb.itemDescriptor)];
        ApplyStats(node, stats);
    }

    void ApplyStats(vs node, WeaponStatsData stats)
    {
        WeaponDefinition weapon = node.kgc;
        ti buff = node.kgd;
        ApplyAeroflakStats(weapon, buff, stats);
    }

    static void ApplyAeroflakStats(WeaponDefinition weapon, ti buff, WeaponStatsData stats)
    {
        weapon.SetProximityDamage(stats.aeroflakProximityDamage);
        weapon.SetDamageRadius(stats.aeroflakDamageRadius);
        weapon.SetExplosionRadius(stats.aeroflakExplosionRadius);
        weapon.SetGroundClearance(stats.aeroflakGroundClearance);

        buff.buffMaxStacks = stats.aeroflakBuffMaxStacks;
        buff.buffDamagePerStack = stats.aeroflakBuffDamagePerStack;
        buff.buffStackExpireTime = stats.aeroflakBuffTimeToExpire;
    }

    public void Remove(Svelto.ECS.INode node)
    {

    }
}
