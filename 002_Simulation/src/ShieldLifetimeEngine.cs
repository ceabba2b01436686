/*
 * For each ItemNode added, looks up the medium shield module group's stats in the inherited
 * weaponStats table and copies its shield lifetime onto the item's data; removing a node does
 * nothing.
 */
using Svelto.ECS;
using UnityEngine;

sealed class ShieldLifetimeEngine : WeaponStatsLoader, IEngine,
   INodesEngine, INodeEngine<INode>
{
      public System.Type[] AcceptedNodes ()
      {
            return new System.Type[] {typeof(ItemNode)};
      }

      public void Add (INode node)
      {
            var itemNode = node as ItemNode;
            WeaponStatsData data = weaponStats[EntityGroupMapper.GetGroupId(ItemCategory.ShieldModule, ItemSize.Medium)];
            ApplyShieldLifetime(itemNode, data);
      }

      public void Remove (INode node)
      {
      }

      private void ApplyShieldLifetime (ItemNode node, WeaponStatsData data)
      {
            node.ItemData.SetShieldLifetime(data.shieldLifetime);
      }
}
