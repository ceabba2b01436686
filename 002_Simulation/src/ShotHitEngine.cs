/*
 * Turns projectile hit events from weapon output nodes into dispatched launch forces. On
 * HitsChanged, only the first hit point is used: the target must be a player with a rigidbody, on
 * the ground and, if it has a MachineEntityNode2, flagged by its ownership component; the weapon
 * must be able to fire and the hit must not be instant. Ammo for the hit block is then drawn
 * through the validator into a reused target list, and if any targets result, a force with
 * dispersion goes into a shared EffectEndEvent that the HealAllyCommand receives and executes.
 */
using System.Collections.Generic;
using Svelto.ECS;
using Svelto.IoC;
using UnityEngine;
using Simulation.Hardware.Weapons;

internal sealed class ShotHitEngine : SingleNodeEngine<weaponsProjectileOutputWeapon>, IQueryableNodeEngine, IInjectionListener
{
	/// <summary>
	/// Dispatched with the weapon's hit cost when a hit arrives while the weapon state is
	/// reloading.
	/// </summary>
	public ShotHitEngine(FloatObservable weaponReloadStarted)
	{
		this.weaponReloadStarted = weaponReloadStarted;
	}

	/// <summary>
	/// The command needs the injected CommandBuilder, so it is built here once and reused for every
	/// dispatch.
	/// </summary>
	void IInjectionListener.OnDependenciesInjected() 
	{
		_execute = Container.Build<HealAllyCommand>();
	}
	
	[Inject]
	public TargetHandlerRegistry TargetLookup { get; private set; }
	
	[Inject]
	public RigidbodyLocator RigidbodyProvider { get; private set; }

	[Inject]
	public IPlayerValidator AmmoStorage { get; private set; }

	[Inject]
	public CommandBuilder Container { get; private set; }

	[Inject]
	public FrameTimer TeamProvider { get; private set; }

	private IEngineNodeDB	engineNodesDB 
	{
		get 
		{
			return _nodesDB;
		}
	}

	public IEngineNodeDB	nodesDB 
	{
		set 
		{
			_nodesDB = value;
		}
	}

	protected override void	Add(weaponsProjectileOutputWeapon node)
	{
		node.weaponsProjectileOutput.HitsChanged().subscribers += OnWaepaonOutputEvent;
	}

	protected override void	Remove(weaponsProjectileOutputWeapon node)
	{
		node.weaponsProjectileOutput.HitsChanged().subscribers -= OnWaepaonOutputEvent;
	}

	/// <summary>
	/// The int is the node id used to find the output node; hits from nodes not in the database are
	/// ignored.
	/// </summary>
	void OnWaepaonOutputEvent(ShieldData raiser, int value)
	{
		weaponsProjectileOutputWeapon weaponsProjectileOutput;
		if(engineNodesDB.QueryNode<weaponsProjectileOutputWeapon>(value, out weaponsProjectileOutput))
		{
			CreateForceToDispatch(weaponsProjectileOutput, raiser.GetHitPoints()[0]);
		}
	}

	void CreateForceToDispatch(weaponsProjectileOutputWeapon weaponsProjectileOutput, HitPoint projectileInfo)
	{
		AudioView weaponsProjectileState = weaponsProjectileOutput.weaponsProjectileState;
		TargetType targetType = projectileInfo.targetType;
		if(LayerTargetMapper.IsPlayer(targetType))
		{
			Rigidbody weaponOutputRigidbody = RigidbodyProvider.GetRigidbody(targetType, projectileInfo.targetId);
			if(weaponOutputRigidbody != null)
			{
				CubeWorld cubeWorld = TargetLookup.Get(targetType, projectileInfo.targetId);
				Block hitBlock = CubeFaceHelper.GetCubeAtPosition(projectileInfo.kgl.Coordinates, cubeWorld);

				bool validTarget = true;
				MachineEntityNode2 outputVehicleInfoNode;
				// Targets with no MachineEntityNode2 count as valid; with one, its ownership flag
				// decides.
				if(engineNodesDB.QueryNode<MachineEntityNode2>(projectileInfo.targetId, out outputVehicleInfoNode))
				{
					validTarget = outputVehicleInfoNode.ownership.GetFlag();
				}
				if(projectileInfo.vehicleOnGround && validTarget && weaponsProjectileState.CanFire())
				{
					if(!projectileInfo.instantImpact)
					{
						// The target list and block dictionary are fields reused across hits and
						// cleared before each use.
						projectileInfosToFire.Clear();
						CreateProjectileInfoArray(projectileInfo, weaponsProjectileOutput.weaponsOutputAngles, hitBlock, projectileInfosToFire, weaponsProjectileOutput);

						if(projectileInfosToFire != null && projectileInfosToFire.Count > 0)
						{
							// The first target's gun-barrel offset is converted to world space on
							// the target rigidbody, and dispersion is the hit's movement
							// dispersion offset minus that point.
							Vector3 worldOffset = GridConversion.GetWorldPositionFromBody(projectileInfosToFire[0].gunBarrelConvertedOffset, weaponOutputRigidbody, targetType);
							Vector3 worldDispersionAmount = projectileInfo.movementDispersionOffset - worldOffset;
							_weaponLaunchForceHelper.AddForceToDispatch(projectileInfo.targetId, weaponsProjectileState.GetDispersionMultiplier(), weaponsProjectileState.GetTargetOffsetMultiplier(), projectileInfosToFire, worldDispersionAmount, projectileInfo.powerRequirement, weaponsProjectileOutput.weaponItem.itemDescriptor.itemSize, TargetType.Player, TeamProvider.GetElapsedSeconds());

							// The one shared force helper is filled, then injected into the
							// command and executed right away.
							_execute.Inject(_weaponLaunchForceHelper);
							_execute.Execute ();
						}
					}
				}
			}
		}
	}

	void CreateProjectileInfoArray(HitPoint projectileInfo, DamageStats weaponsOutputAngles, Block hitBlock, List<HitTarget> projectileInfosToFire, weaponsProjectileOutputWeapon weaponsProjectileOutput)
	{
		// Without ammo nothing is added, the target list stays empty and the caller dispatches no
		// force.
		bool hasAmmo = AmmoStorage.HasAmmo(projectileInfo.targetType, projectileInfo.targetId);
		if(hasAmmo)
		{
			if(weaponsProjectileOutput.weaponsProjectileState.IsReloading())
			{
				float ammoReduce = weaponsProjectileOutput.weaponsConfig.hitCost;
				weaponReloadStarted.Dispatch(ref ammoReduce);
			}

			rateOfFireProjectileCountArray.Clear();
			// The requested count is the ceiling of the product of three DamageStats values: 2 ×
			// 1.5 × 1 = 3 stays 3, while 2 × 1.1 × 1 = 2.2 becomes 3.
			AmmoStorage.GetAmmo(projectileInfo.targetType, projectileInfo.targetId, hitBlock, Mathf.CeilToInt(weaponsOutputAngles.GetDepressionAngleLimits() * weaponsOutputAngles.GetProjectileCountBeforeServerConfirmation() * weaponsOutputAngles.GetSustainedBarrelRotationSpeed()), ref rateOfFireProjectileCountArray);
			if(rateOfFireProjectileCountArray.Count > 0)
			{
				// Projectiles are consumed only when GetAmmo filled at least one block entry; the
				// consumed projectiles are appended to the target list.
				AmmoStorage.ConsumeProjectiles(projectileInfo.targetId, rateOfFireProjectileCountArray, projectileInfosToFire);
			}
		}
	}

	FloatObservable 										weaponReloadStarted;
	EffectEndEvent 											_weaponLaunchForceHelper = new EffectEndEvent();
	IEngineNodeDB 											_nodesDB;
	HealAllyCommand								_execute;
	Dictionary<Block, int> 									rateOfFireProjectileCountArray = new Dictionary<Block, int>();
	List<HitTarget> 										projectileInfosToFire = new List<HitTarget>(32);
}
