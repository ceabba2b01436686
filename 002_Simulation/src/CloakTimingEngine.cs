/*
 * Sets cloak timing on each entity that enters the engine. Every accepted node has its clock's
 * to-invisible and to-visible durations copied from the weapon stats entry for the medium cloak
 * module.
 */
using System;
using Svelto.ECS;

internal sealed class CloakTimingEngine : WeaponStatsLoader, INodesEngine
{
	public CloakTimingEngine()
	{
	}

	public Type[] AcceptedNodes()
	{
		return new []
		{
			typeof(AddClockEngineNodeType)
		}; 
	}

	public void Add(INode node)
	{
		AddClockEngineNodeType clockEngineNodeType = (node as AddClockEngineNodeType);

		// The stats key comes only from category and size, so every node gets the same medium-size
		// cloak stats whatever the node holds.
		int itemID = EntityGroupMapper.GetGroupId(ItemCategory.CloakModule, ItemSize.Medium);
		WeaponStatsData weaponStatsData = weaponStats[itemID];
		
		SetTimeOfCloak(clockEngineNodeType, weaponStatsData); 
	}
	
	/// <summary>
	/// Nothing is undone on removal; the clock keeps the durations it was given.
	/// </summary>
	public void Remove(INode node)
	{

	}

	void SetTimeOfCloak(AddClockEngineNodeType node, WeaponStatsData weaponStatsData)
	{
		node.clock.SetToInvisibleDuration(weaponStatsData.toInvisibleDuration);
		node.clock.SetToVisibleDuration(weaponStatsData.toVisibleDuration);
	}
}
