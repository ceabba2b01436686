/*
 * Fills a weapon's spin timings when its node is added: the node's item descriptor is mapped to a
 * group ID, the inherited weaponStats entry for that ID is looked up, and its spin-up time,
 * spin-down time and initial cooldown are copied onto the node's RecoveryTime component. Only
 * WeaponStatsNode is accepted, and removal does nothing.
 */
using System;
using Simulation.Hardware.Weapons;
using Services;
using Svelto.ECS;

internal sealed class WeaponSpinStatsEngine : WeaponStatsLoader, IEngine, INodesEngine, INodeEngine<INode>
{
	public Type[] AcceptedNodes()
	{
		return new[] { typeof(WeaponStatsNode) };
	}

	public void Add(INode node)
	{
		var executableNode = node as WeaponStatsNode;
		var weaponStatsData = weaponStats[EntityGroupMapper.GetGroupId(executableNode.WeaponRecoveryComponent.itemDescriptor)];
		InitializeRecoveryTime(executableNode, weaponStatsData);
	}

	public void Remove(INode node)
	{
	}

	void InitializeRecoveryTime(WeaponStatsNode node, WeaponStatsData data)
	{
		InitializeRecoveryTime(node.RecoveryTime, data);
	}

	/// <summary>
	/// Copies values only; later changes to the stats data do not reach the component.
	/// </summary>
	void InitializeRecoveryTime(IWeaponSpinStatsComponent component, WeaponStatsData data)
	{
		component.spinUpTime = data.spinUpTime;
		component.spinDownTime = data.spinDownTime;
		component.spinInitialCooldown = data.spinInitialCooldown;
	}
}
