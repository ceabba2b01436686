/*
 * Turns hit events on enemy guns into projectile shots. Each TargetNode3 added is stored by ID,
 * and its HitsChanged event is routed to SubscribedFire. That handler takes the first hit point
 * and, if the target qualifies, builds a spread of hit targets and fires one shot message through
 * the command for the target's type. The commands are built once dependencies are injected, and
 * the target list and message are reused on every shot.
 */
using System;
using System.Collections.Generic;
using Svelto.ECS;
using Svelto.IoC;
using UnityEngine;
using Simulation.Hardware.Weapons;

internal sealed class WeaponTargetingEngine :
	IEngine, INodesEngine, IInjectionListener, INodeEngine<INode>
{
	public WeaponTargetingEngine()
	{}

	void IInjectionListener.OnDependenciesInjected()
	{
		// Built here rather than in the constructor because EngineBuilder is an injected property.
		_turretFireSystem = EngineBuilder.Build<FireWeaponAtPlayerCommand>();
		_artilleryFireSystem = EngineBuilder.Build<FireWeaponAtBaseCommand>();
		_miniBossFireSystem = EngineBuilder.Build<FireTowerCommand>();
	}

	[Inject]
	public TargetHandlerRegistry TargetRegistry { get; private set; }

	[Inject]
	public RigidbodyLocator RigidbodyProvider { get; private set; }

	[Inject]
	public CubeSpreader ShotPlanner { get; private set; }

	[Inject]
	public CommandBuilder EngineBuilder { get; private set; }

	[Inject]
	public FrameTimer WeaponStatsProvider { private get; set; }

	public Type[] AcceptedNodes()
	{
		return new[] { typeof(TargetNode3) };
	}

	public void Add(INode obj)
	{
		if (obj is TargetNode3)
		{
			var node = obj as TargetNode3;

			// Node IDs must be unique, since Dictionary.Add throws on a repeated key.
			_nodes.Add(node.ID, node);

			node.enemyFireComponent.HitsChanged().subscribers += SubscribedFire;
		}
	}

	public void Remove(INode obj)
	{
		if (obj is TargetNode3)
		{
			var node = obj as TargetNode3;

			_nodes.Remove(node.ID);

			node.enemyFireComponent.HitsChanged().subscribers -= SubscribedFire;
		}
	}

	void SubscribedFire(ShieldData newValue, int entityID)
	{
		// The subscription lasts from Add to Remove, so events arrive only for tracked IDs; the
		// indexer would throw for any other ID.
		TargetNode3 nodeRef = _nodes[entityID];

		// Only the first hit point is used, so the list must hold at least one.
		FillFireData(nodeRef, newValue.GetHitPoints()[0]);
	}

	void FillFireData(TargetNode3 nodeData, HitPoint fireData)
	{
		AudioView enemyGunComponentData = nodeData.enemyGunComponent;
		TargetType targetType = fireData.targetType;

		bool validTargetType = LayerTargetMapper.IsTargetedExceptHomeBase(targetType);

		if (validTargetType)
		{
			Rigidbody rigidbody = RigidbodyProvider.GetRigidbody(targetType, fireData.targetId);

			if (rigidbody != null)
			{
				CubeWorld cubeVolume = TargetRegistry.Get(targetType, fireData.targetId);

				// && short-circuits, so reload() runs only when useTurret and continuousFire are
				// both false, and scipFiring is checked last.
				if (!fireData.useTurret && !fireData.continuousFire && enemyGunComponentData.reload() && !fireData.scipFiring)
				{
					FillBaseData(fireData, cubeVolume, nodeData);
				}
			}
		}
	}

	void FillBaseData(HitPoint fireData, CubeWorld cubeVolume, TargetNode3 nodeData)
	{
		Transform shootTransform = nodeData.enemyGunPositionComponent.T;
		TargetType targetType = fireData.targetType;
		List<HitTarget> targets = GetTargets(fireData, cubeVolume, nodeData.damageStatsComponent);

		FireTargets(targets, fireData.targetOrigin, fireData.launchPosition, targetType, shootTransform.position, nodeData);
	}

	List<HitTarget> GetTargets(HitPoint fireData, CubeWorld cubeVolume, DamageStats gunComponent)
	{
		TargetType targetType = fireData.targetType;
		int targetID = fireData.targetId;
		var moreTargetingInformation = fireData.kgl;

		// The shared list is cleared first because each call refills and returns the same
		// instance.
		m_targetList.Clear();

		Block projData = null;
		// Always true when reached from FillFireData, which already required it, so the block
		// lookup runs.
		if (LayerTargetMapper.IsTargetedExceptHomeBase(targetType))
		{
			projData = CubeFaceHelper.GetCubeAtPosition(moreTargetingInformation.Coordinates, cubeVolume);
		}

		Dictionary<Block, int> prepParam = ShotPlanner.CalculateSpreadMap(projData, gunComponent.projectileCount(), gunComponent);

		ShotPlanner.BuildSpreadResults(targetID, prepParam, ref m_targetList);
		return m_targetList;
	}

	void FireTargets(List<HitTarget> targets, Vector3 targetOrigin, Vector3 launchPosition, TargetType targetType, Vector3 shootPosition, TargetNode3 nodeData)
	{
		if (targets.Count > 0)
		{
			HitTarget projectileTarget = targets[0];
			Rigidbody projectileTargetRigidbody = RigidbodyProvider.GetRigidbody(targetType, projectileTarget.targetID);

			Vector3 projectileTargetLeadVector = GridConversion.GetWorldPositionFromBody(projectileTarget.gridPosition, projectileTargetRigidbody, targetType);

			// Aiming uses only the first target: the vector from its world position back to the
			// target origin.
			Vector3 missTargetVector = (targetOrigin - projectileTargetLeadVector);

			// Reused message object; each shot overwrites the previous contents before a command
			// receives it.
			m_simpleProjectileFireData.Initialize(nodeData.enemyGunComponent.playerID, launchPosition, missTargetVector, nodeData.damageComponent.itemDescriptor, targets, WeaponStatsProvider.GetElapsedSeconds(), 0);

			// Target types other than Player, TeamBase and FusionTower get an initialized message
			// but no command.
			if (targetType == TargetType.Player)
				_turretFireSystem.Inject(m_simpleProjectileFireData).Execute();
			else if (targetType == TargetType.TeamBase)
				_artilleryFireSystem.Inject(m_simpleProjectileFireData).Execute();
			else if (targetType == TargetType.FusionTower)
				_miniBossFireSystem.Inject(m_simpleProjectileFireData).Execute();
		}
	}

	Dictionary<int, TargetNode3> _nodes = new Dictionary<int, TargetNode3>();
	List<HitTarget> m_targetList = new List<HitTarget>(32);
	ShotMessage m_simpleProjectileFireData = new ShotMessage();
	FireWeaponAtPlayerCommand _turretFireSystem;
	FireWeaponAtBaseCommand _artilleryFireSystem;
	FireTowerCommand _miniBossFireSystem;
}
