/*
 * When a CubeNode2 is added, this engine looks up the weapon stats for its item descriptor's group
 * ID in the inherited weaponStats and copies them into four of its components. Remove does
 * nothing, so stats are pushed once, at Add.
 */
using System;
using Svelto.ECS;
using UnityEngine;

internal sealed class WeaponStatsEngine3 : WeaponStatsLoader, IEngine, INodesEngine, INodeEngine<INode>
{
	private void ApplyWeaponStats(CubeNode2 vnode_upgradableWeaponEntity, WeaponStatsData statsSeries)
	{
		this.ApplyShieldStats(vnode_upgradableWeaponEntity.typeData, statsSeries);
		this.ApplyDamageStats(vnode_upgradableWeaponEntity.armourData, statsSeries);
		this.ApplyAttachmentStats(vnode_upgradableWeaponEntity.attachmentData, statsSeries);
		// Actor stats also receive the item descriptor from healthData, which is used only for the
		// final dispatch.
		this.ApplyActorStats(vnode_upgradableWeaponEntity.moduleData, statsSeries, vnode_upgradableWeaponEntity.healthData.itemDescriptor);
	}
	
	private void ApplyShieldStats(ShieldData2 icomponent_teslaWeaponEntityComponent, WeaponStatsData statsSeries)
	{
		icomponent_teslaWeaponEntityComponent.SetCharges(statsSeries.teslaCharges);
		icomponent_teslaWeaponEntityComponent.SetDamage(statsSeries.teslaDamage);
	}
	
	private void ApplyDamageStats(DamageStats entity_weaponHitEmitter, WeaponStatsData statsSeries)
	{
		entity_weaponHitEmitter.SetLevel(statsSeries.damageInflicted);
		entity_weaponHitEmitter.SetTuningA(statsSeries.protoniumDamageScale);
		// Tunings A and B both take protoniumDamageScale, C takes shieldDamageScale, and D and E
		// are fixed at 1.
		entity_weaponHitEmitter.SetTuningB(statsSeries.protoniumDamageScale);
		entity_weaponHitEmitter.SetTuningC(statsSeries.shieldDamageScale);
		entity_weaponHitEmitter.SetTuningD(1f);
		entity_weaponHitEmitter.SetTuningE(1f);
	}
	
	private void ApplyAttachmentStats(AttachmentData bulletWeaponEntity, WeaponStatsData statsSeries)
	{
		bulletWeaponEntity.SetFactor(statsSeries.manaCost);
	}
	
	private void ApplyActorStats(ActorStats eng_shootCommandEntityComponent, WeaponStatsData statsSeries, ItemDescriptor arguments)
	{
		eng_shootCommandEntityComponent.SetFireRate(statsSeries.cooldownBetweenShots);
		eng_shootCommandEntityComponent.SetFireTimings(statsSeries.groupFireScales);
		// The descriptor is dispatched only after fire rate and timings are set, so listeners see
		// the new values.
		eng_shootCommandEntityComponent.GetFireTimingsLoaded().Dispatch(ref arguments);
	}
	
	public Type[] AcceptedNodes()
	{
		return new Type[]
		{
			typeof(CubeNode2)
		};
	}
	
	public void Add(INode obj)
	{
		CubeNode2 v = obj as CubeNode2;
		WeaponStatsData vstatsSeries = weaponStats[EntityGroupMapper.GetGroupId(v.healthData.itemDescriptor)];
		this.ApplyWeaponStats(v, vstatsSeries);
	}
	
	public void Remove(INode entity)
	{
	}
}
