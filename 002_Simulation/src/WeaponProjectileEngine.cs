/*
 * Each physics tick, moves every projectile node that is on, steers locked projectiles toward
 * their target, and ends projectiles on range expiry or a hit. One shared target query is
 * reconfigured per projectile with owner id, ion flag and team tag. A hit spreads damage over team
 * bases, fusion towers and players, sends a fire command for each hit type and dispatches effect
 * events; when nothing is damaged, a miss is dispatched and sent. Blink and player-count observers
 * drop locks aimed at the affected player. Commands and scratch structs are built once and reused.
 */
using Simulation;
using Simulation.Hardware.Weapons;
using Svelto.Context;
using Svelto.DataStructures;
using Svelto.ECS;
using Svelto.IoC;
using Svelto.Observer;
using Svelto.Ticker;
using System.Collections.Generic;
using UnityEngine;

internal sealed class WeaponProjectileEngine : IWaitForFrameworkDestruction, IEngine, IQueryableNodeEngine, IInjectionListener, IPhysicallyTickable, ITickableBase
{
	private FireWeaponAtPlayerCommand _fireAtPlayerCommand;
	private FireMissCommand _fireMissCommand;
	private FireWeaponAtBaseCommand _fireAtBaseCommand;
	private FireTowerCommand _fireAtTowerCommand;
	/// <summary>
	/// Last block visited by SpreadDamage during the current ApplyHit; cleared there before the
	/// three target buckets are processed, and read afterwards to choose the circular target
	/// picker.
	/// </summary>
	private Block _lastHitBlock;
	private TargetRaycaster.TargetQuery _targetQuery;
	private PlayerBlinkedSubject _playerBlinkedSubject;
	private PlayerCountObserver _playerCountObserver;
	private TargetHandlerRegistry _raycaster;
	private RigidbodyLocator _targets;
	private TargetRegistry _impactHandler;
	private TargetLinkIndex _shieldLookup;
	private TargetingService _teamRelations;
	private ActiveTargetChecker _activeTargets;
	private CubeSpreader _collector;
	private CommandBuilder _builder;
	private GameObjectPool _objectPool;
	private WeaponStateController _weaponConfigs;
	private FrameTimer _randomProvider;
	private IEngineNodeDB _nodesDB;
	/// <summary>
	/// Shared scratch objects: one shot state, shot message, context, ray and hit point serve all
	/// projectiles, so their contents hold only until the next projectile is processed.
	/// </summary>
	private WeaponShotState _shotState = new WeaponShotState();
	private ShotMessage _shotMessage = new ShotMessage();
	private WeaponTargeting.TargetContext _targetContext = default(WeaponTargeting.TargetContext);
	private TargetRaycaster.TargetRay _targetRay = default(TargetRaycaster.TargetRay);
	private HitPoint _hitPoint = default(HitPoint);
	/// <summary>
	/// Cleared at the start of each ProcessTargetHits call and filled by the spreader; the shot
	/// message is initialized with this list.
	/// </summary>
	private List<HitTarget> _hitTargets = new List<HitTarget>(100);
	/// <summary>
	/// Per-block damage accumulated by CalculateSpread within one SpreadDamage call; cleared at the
	/// start of that call.
	/// </summary>
	private Dictionary<Block, int> _blockDamage = new Dictionary<Block, int>(30);

	/// <summary>
	/// Observer subscriptions are made here and removed in OnFrameworkDestroyed, using new
	/// ObserverAction wrappers around the same methods.
	/// </summary>
	public WeaponProjectileEngine(PlayerBlinkedSubject playerBlinkedSubject, PlayerCountObserver playerCountObserver)
	{
		_playerBlinkedSubject = playerBlinkedSubject;
		_playerBlinkedSubject.AddAction(new ObserverAction<NetworkPlayerBlinkedData>(OnPlayerBlinked));
		_playerCountObserver = playerCountObserver;
		_playerCountObserver.AddAction(new ObserverAction<int>(OnPlayerObserved));
	}
	/// <summary>
	/// Commands, target context and target query are built here because they need the injected
	/// builder and lookup services; PhysicsTick depends on _targetQuery being filled first.
	/// </summary>
	void IInjectionListener.OnDependenciesInjected()
	{
		_fireAtPlayerCommand = Builder.Build<FireWeaponAtPlayerCommand>();
		_fireAtBaseCommand = Builder.Build<FireWeaponAtBaseCommand>();
		_fireAtTowerCommand = Builder.Build<FireTowerCommand>();
		_fireMissCommand = Builder.Build<FireMissCommand>();
		_targetContext.grids = Raycaster;
		_targetContext.idLookup = ImpactHandler;
		_targetContext.rigidbodies = Targets;
		_targetContext.indexMap = ShieldLookup;
		_targetContext.layerMap = TeamRelations;
		TargetRaycaster.TargetQuery targetQuery = new TargetRaycaster.TargetQuery();
		targetQuery.IdResolver = ImpactHandler;
		targetQuery.TeamChecker = TeamRelations;
		targetQuery.IdMapper = ShieldLookup;
		targetQuery.ItemCatalog = Raycaster;
		_targetQuery = targetQuery;
	}
	/// <summary>
	/// Local-team projectiles use the secondary tag and all others the primary tag. The same
	/// _targetQuery is reconfigured for each projectile before it is passed by reference.
	/// </summary>
	void IPhysicallyTickable.PhysicsTick(float deltaSec)
	{
		FasterReadOnlyListCast<INode, ProjectileNode> fasterReadOnlyListCast = GetNodesDB().QueryNodes<ProjectileNode>();
		for (int i = 0; i < fasterReadOnlyListCast.Count; i++)
		{
			ProjectileNode rocketEntityViewComponent = fasterReadOnlyListCast[i];
			AudioView rocketEntityComponent = rocketEntityViewComponent.ion;
			int targetPlayerId = rocketEntityComponent.GetOwnerPlayerId();
			bool homingMissile = rocketEntityComponent.__n9bea847788131185a4183c9c();
			string text;
			if (rocketEntityComponent.IsOnLocalTeam())
			{
				text = TargetRaycaster.SecondaryTag;
			}
			else
			{
				text = TargetRaycaster.PrimaryTag;
			}
			string tag = text;
			_targetQuery.Configure(targetPlayerId, homingMissile, tag);
			UpdateProjectile(rocketEntityViewComponent, ref _targetQuery);
		}
	}
	void IWaitForFrameworkDestruction.OnFrameworkDestroyed()
	{
		_playerBlinkedSubject.RemoveAction(new ObserverAction<NetworkPlayerBlinkedData>(OnPlayerBlinked));
		_playerCountObserver.RemoveAction(new ObserverAction<int>(OnPlayerObserved));
	}
	/// <summary>
	/// The injected services sit in backing fields with private setters. _targetContext and
	/// _targetQuery copy these references in OnDependenciesInjected, so a later injection would not
	/// reach those copies.
	/// </summary>
	[Inject]
	internal TargetHandlerRegistry Raycaster
	{
		get
		{
			return _raycaster;
		}
		private set
		{
			_raycaster = value;
		}
	}
	[Inject]
	internal RigidbodyLocator Targets
	{
		get
		{
			return _targets;
		}
		private set
		{
			_targets = value;
		}
	}
	[Inject]
	internal TargetRegistry ImpactHandler
	{
		get
		{
			return _impactHandler;
		}
		private set
		{
			_impactHandler = value;
		}
	}
	[Inject]
	internal TargetLinkIndex ShieldLookup
	{
		get
		{
			return _shieldLookup;
		}
		private set
		{
			_shieldLookup = value;
		}
	}
	[Inject]
	internal TargetingService TeamRelations
	{
		get
		{
			return _teamRelations;
		}
		private set
		{
			_teamRelations = value;
		}
	}
	[Inject]
	internal ActiveTargetChecker ActiveTargets
	{
		get
		{
			return _activeTargets;
		}
		private set
		{
			_activeTargets = value;
		}
	}
	[Inject]
	internal CubeSpreader Collector
	{
		get
		{
			return _collector;
		}
		private set
		{
			_collector = value;
		}
	}
	[Inject]
	internal CommandBuilder Builder
	{
		get
		{
			return _builder;
		}
		private set
		{
			_builder = value;
		}
	}
	[Inject]
	internal GameObjectPool ObjectPool
	{
		get
		{
			return _objectPool;
		}
		private set
		{
			_objectPool = value;
		}
	}
	[Inject]
	internal WeaponStateController WeaponConfigs
	{
		get
		{
			return _weaponConfigs;
		}
		private set
		{
			_weaponConfigs = value;
		}
	}
	[Inject]
	internal FrameTimer RandomProvider
	{
		get
		{
			return _randomProvider;
		}
		private set
		{
			_randomProvider = value;
		}
	}
	/// <summary>
	/// Every projectile locked on the named player loses its lock, and from then on moves along
	/// iol.GetTargetRotation() instead of steering.
	/// </summary>
	private void OnPlayerObserved(ref int ownerId)
	{
		FasterReadOnlyListCast<INode, ProjectileNode> fasterReadOnlyListCast = GetNodesDB().QueryNodes<ProjectileNode>();
		for (int i = 0; i < fasterReadOnlyListCast.Count; i++)
		{
			if (fasterReadOnlyListCast[i].iot.GetTargetPlayerId() == ownerId)
				fasterReadOnlyListCast[i].iot.SetIsTargetLocked(false);
		}
	}
	/// <summary>
	/// Same unlock as OnPlayerObserved, keyed by the id of the blinked player.
	/// </summary>
	private void OnPlayerBlinked(ref NetworkPlayerBlinkedData value)
	{
		FasterReadOnlyListCast<INode, ProjectileNode> fasterReadOnlyListCast = GetNodesDB().QueryNodes<ProjectileNode>();
		for (int i = 0; i < fasterReadOnlyListCast.Count; i++)
		{
			if (fasterReadOnlyListCast[i].iot.GetTargetPlayerId() == value.playerId)
				fasterReadOnlyListCast[i].iot.SetIsTargetLocked(false);
		}
	}
	private void UpdateProjectile(ProjectileNode cwbRocketEntityViewComponent, ref TargetRaycaster.TargetQuery raycastParameters)
	{
		if (cwbRocketEntityViewComponent.ioq.GetIsOn())
		{
			ProjectileVelocity rocketEntityComponent = cwbRocketEntityViewComponent.ior;
			AmmoComponent rocketEntityStateComponent = cwbRocketEntityViewComponent.ioq;
			// Seconds since launch; for example, a launch at 12.0 with the level clock at 12.25
			// gives 0.25.
			float num = UnityEngine.Time.timeSinceLevelLoad - cwbRocketEntityViewComponent.ioo.launchTime;
			Transform transform = cwbRocketEntityViewComponent.iok.T;
			// The lock flag marks a pending launch correction and is cleared so the correction
			// runs once. The target position is shifted by elapsed time times the velocity of the
			// player from ion.GetPlayerId; for example, 0.25 s at (8,0,0) moves it 2 units along
			// x, and the transform jumps there.
			if (rocketEntityStateComponent.GetIsLocked())
			{
				rocketEntityStateComponent.SetIsLocked(false);
				AudioView cwbWeaponConfigComponent = cwbRocketEntityViewComponent.ion;
				ProjectileMotion cwbMovementRocketEntityComponent = cwbRocketEntityViewComponent.iol;
				Vector3 vector = Targets.GetRigidbody(TargetType.Player, cwbWeaponConfigComponent.GetPlayerId()).velocity;
				cwbMovementRocketEntityComponent.SetTargetPosition(cwbMovementRocketEntityComponent.GetTargetPosition() + num * vector);
				transform.position = cwbMovementRocketEntityComponent.GetTargetPosition();
				// ior's position holds a turn vector (axis times radians per second) that
				// ComputeNextPosition applies as a rotation; zero means no turn.
				rocketEntityComponent.SetPosition(Vector3.zero);
				if (cwbRocketEntityViewComponent.iot.GetIsTargetLocked() && rocketEntityComponent.GetLaunchTurnSpeed() > 0f && ActiveTargets.IsActive(TargetType.Player, cwbRocketEntityViewComponent.iot.GetTargetPlayerId()))
				{
					Vector3 lockPosition = GetLockPosition(cwbRocketEntityViewComponent.iot.GetTargetMachineId(), cwbRocketEntityViewComponent.iot.GetRelativeLockPosition());
					Vector3 vector2 = (lockPosition - transform.position).normalized;
					// Initial turn is forward crossed with the target direction, scaled by 30,
					// then capped at the launch turn speed. For example, a target 90 degrees off
					// gives magnitude 30, which is cut to 12 when the launch turn speed is 12.
					Vector3 vector3 = Vector3.Cross(transform.forward, vector2) * 10f * 3f;
					rocketEntityComponent.SetPosition(vector3);
					if (rocketEntityComponent.GetPosition().sqrMagnitude > rocketEntityComponent.GetLaunchTurnSpeed() * rocketEntityComponent.GetLaunchTurnSpeed())
					{
						Vector3 vector4 = rocketEntityComponent.GetPosition().normalized;
						rocketEntityComponent.SetPosition(vector4 * rocketEntityComponent.GetLaunchTurnSpeed());
					}
				}
			}
			// The transform moves only when the projectile did not end this tick; after a hit,
			// CheckHit has already placed it at the hit point.
			Vector3 vector5 = ComputeNextPosition(Time.deltaTime, num, transform, cwbRocketEntityViewComponent);
			if (!CheckProjectileEnd(cwbRocketEntityViewComponent, num, transform.position, vector5, ref raycastParameters))
			{
				transform.position = vector5;
			}
		}
	}
	/// <summary>
	/// Locked path: the desired turn is forward crossed with the target direction times 10. The
	/// needed change per second is limited to the max turn acceleration only while the desired turn
	/// exceeds the current one. The result is then capped at the angular speed and applied as a
	/// world-space rotation.
	/// </summary>
	private Vector3 ComputeNextPosition(float delta, float flightTime, Transform rocketTransform, ProjectileNode cwbRocketEntityViewComponent)
	{
		if (cwbRocketEntityViewComponent.iot.GetIsTargetLocked())
		{
			if (ActiveTargets.IsActive(TargetType.Player, cwbRocketEntityViewComponent.iot.GetTargetPlayerId()))
			{
				ProjectileVelocity rocketEntityComponent = cwbRocketEntityViewComponent.ior;
				Vector3 lockPosition = GetLockPosition(cwbRocketEntityViewComponent.iot.GetTargetMachineId(), cwbRocketEntityViewComponent.iot.GetRelativeLockPosition());
				Vector3 vector = (lockPosition - rocketTransform.position).normalized;
				Vector3 vector2 = Vector3.Cross(rocketTransform.forward, vector) * 10f;
				Vector3 vector3 = (vector2 - rocketEntityComponent.GetPosition()) / delta;
				// For example, a desired magnitude of 10 from a current 0 with delta 0.02 needs
				// 500 per second; with a max of 100 it is scaled to 100, so the turn vector grows
				// by 2 this tick.
				if (vector2.sqrMagnitude > rocketEntityComponent.GetPosition().sqrMagnitude && vector3.sqrMagnitude > rocketEntityComponent.GetMaxTurnAcceleration() * rocketEntityComponent.GetMaxTurnAcceleration())
				{
					vector3 = vector3.normalized * rocketEntityComponent.GetMaxTurnAcceleration();
				}
				rocketEntityComponent.SetPosition(rocketEntityComponent.GetPosition() + vector3 * delta);
				Vector3 vector4 = rocketEntityComponent.GetPosition().normalized;
				if (rocketEntityComponent.GetPosition().sqrMagnitude > rocketEntityComponent.GetAngularSpeed() * rocketEntityComponent.GetAngularSpeed())
				{
					rocketEntityComponent.SetPosition(vector4 * rocketEntityComponent.GetAngularSpeed());
				}
				// 57.29578 converts radians to degrees, the unit Transform.Rotate expects; the
				// axis is normalized before the cap, which keeps the same direction.
				rocketTransform.Rotate(vector4, rocketEntityComponent.GetPosition().magnitude * delta * 57.29578f, Space.World);
			}
			else
			{
				// If the target player is no longer active, the lock is dropped, and this tick
				// still moves the projectile along its forward.
				cwbRocketEntityViewComponent.iot.SetIsTargetLocked(false);
			}
			Vector3 vector5 = rocketTransform.forward * cwbRocketEntityViewComponent.iol.GetSpeed() * delta;
			return rocketTransform.position + vector5;
		}
		// Unlocked projectiles move along iol.GetTargetRotation() times speed times delta, not
		// along the transform's forward.
		Vector3 vector6 = cwbRocketEntityViewComponent.iol.GetTargetRotation() * cwbRocketEntityViewComponent.iol.GetSpeed() * delta;
		return rocketTransform.position + vector6;
	}
	/// <summary>
	/// Range is flight time times current speed, not distance travelled; for example, 2 s at 50
	/// units/s is 100, so a maxRange of 90 ends the projectile. The range check runs before the hit
	/// test, so an expired projectile is not tested for a hit that tick.
	/// </summary>
	private bool CheckProjectileEnd(ProjectileNode cwbRocketEntityViewComponent, float flightTime, Vector3 previousPosition, Vector3 currentPosition, ref TargetRaycaster.TargetQuery raycastParameters)
	{
		float num = flightTime * cwbRocketEntityViewComponent.iol.GetSpeed();
		if (num > cwbRocketEntityViewComponent.iop.maxRange)
		{
			DestroyProjectile(cwbRocketEntityViewComponent);
			return true;
		}
		bool result = CheckHit(cwbRocketEntityViewComponent, previousPosition, currentPosition, ref raycastParameters);
		if (result)
		{
			DestroyProjectile(cwbRocketEntityViewComponent);
			return true;
		}
		return false;
	}
	/// <summary>
	/// Turning the node off stops further updates here, and the toggled event is dispatched with
	/// the node ID.
	/// </summary>
	private void DestroyProjectile(ProjectileNode cwbRocketEntityViewComponent)
	{
		cwbRocketEntityViewComponent.ioq.SetIsOn(false);
		int iD = cwbRocketEntityViewComponent.ID;
		cwbRocketEntityViewComponent.ioq.GetOnToggled().Dispatch(ref iD);
	}
	/// <summary>
	/// Casts from the previous position to the proposed next one, with the hit point starting at
	/// the previous position and the normal facing back along the motion. A hit moves the transform
	/// to the hit point. Damage and effects follow only when the local player owns the projectile
	/// or the ion flag is set, but the projectile ends either way.
	/// </summary>
	private bool CheckHit(ProjectileNode cwbRocketEntityViewComponent, Vector3 previousPosition, Vector3 currentPosition, ref TargetRaycaster.TargetQuery raycastParameters)
	{
		Vector3 direction;
		float distance;
		FillRay(previousPosition, currentPosition, out direction, out distance, ref _targetRay);
		_hitPoint.point = previousPosition;
		_hitPoint.normal = -direction;
		bool result = TargetRaycaster.FindTarget(ref _targetRay, ref _targetRay, ref raycastParameters, ref _hitPoint);
		if (result)
		{
			cwbRocketEntityViewComponent.iok.T.position = _hitPoint.point;
			if (TeamRelations.IsMe(TargetType.Player, cwbRocketEntityViewComponent.ion.GetOwnerPlayerId()) || cwbRocketEntityViewComponent.ion.__n9bea847788131185a4183c9c())
			{
				ApplyHit(cwbRocketEntityViewComponent, cwbRocketEntityViewComponent.iol.GetTargetPosition(), ref _hitPoint);
			}
			return true;
		}
		return false;
	}
	/// <summary>
	/// Splash radius, forward direction, additional hits and cone angle define the area search. The
	/// buckets are processed for team bases, fusion towers and players in that order, each sending
	/// its own fire command. If any bucket damaged something, one effect is dispatched, typed as a
	/// player hit when players were hit and otherwise as a fusion tower hit. If none did, a miss is
	/// dispatched and sent using the raw hit data.
	/// </summary>
	private void ApplyHit(ProjectileNode cwbRocketEntityViewComponent, Vector3 rocketRotation, ref HitPoint hitParameters)
	{
		Vector3 hitInfo = hitParameters.point;
		Vector3 hitNormal = hitParameters.normal;
		WeaponTargeting.ShotParams shotParams = new WeaponTargeting.ShotParams();
		shotParams.origin = hitInfo;
		shotParams.radius = cwbRocketEntityViewComponent.ior.GetSplashRadius();
		shotParams.direction = cwbRocketEntityViewComponent.iok.T.forward;
		shotParams.rayCount = cwbRocketEntityViewComponent.iow.additionalHits;
		shotParams.spreadAngle = cwbRocketEntityViewComponent.iow.coneAngle;
		// The ignored layer belongs to each projectile, so it is reset on the shared context
		// before every resolve.
		_targetContext.ignoredLayer = cwbRocketEntityViewComponent.ion.GetSplashIgnoredLayer();
		WeaponTargeting.TargetBuckets targetBuckets = WeaponTargeting.Resolve(ref shotParams, ref _targetContext, ref hitParameters);
		_lastHitBlock = null;
		bool flag = ProcessTargetHits(cwbRocketEntityViewComponent, hitParameters, targetBuckets.teamBaseBuckets, TargetType.TeamBase);
		bool flag2 = ProcessTargetHits(cwbRocketEntityViewComponent, hitParameters, targetBuckets.fusionTowerBuckets, TargetType.FusionTower);
		bool flag3 = ProcessTargetHits(cwbRocketEntityViewComponent, hitParameters, targetBuckets.playerBuckets, TargetType.Player);
		if (flag3 || flag || flag2)
		{
			bool hasToUpdateTargetWaypoint = cwbRocketEntityViewComponent.ion.__n8b995c88f7907b4ef0b39d6e();
			bool homingMissile = cwbRocketEntityViewComponent.ion.IsOnLocalTeam();
			TargetType flyingTarget = TargetType.FusionTower;
			if (flag3)
			{
				flyingTarget = TargetType.Player;
			}
			// True when the last block that SpreadDamage visited, across all three buckets, still
			// has health left.
			bool useCircularTargetPicker = _lastHitBlock != null && _lastHitBlock.health > 0;
			HitInfo p = new HitInfo(flyingTarget, cwbRocketEntityViewComponent.iov.itemDescriptor, homingMissile, true, false, hitParameters.point, Quaternion.identity, hitParameters.normal, useCircularTargetPicker, false, hasToUpdateTargetWaypoint, false, null, 0, true, false);
			DispatchHitEffects(cwbRocketEntityViewComponent, ref p);
		}
		if (!flag3 && !flag && !flag2)
		{
			bool hasToUpdateTargetWaypoint2 = cwbRocketEntityViewComponent.ion.__n8b995c88f7907b4ef0b39d6e();
			bool enableHeightCheck = hitParameters.HitsAlly;
			HitInfo p2 = new HitInfo(hitParameters.targetType, cwbRocketEntityViewComponent.iov.itemDescriptor, false, true, hitParameters.HitsSelf, hitInfo, Quaternion.identity, hitNormal, false, false, hasToUpdateTargetWaypoint2, enableHeightCheck, null, 0, true, false);
			DispatchHitEffects(cwbRocketEntityViewComponent, ref p2);
			SendMissMessage(cwbRocketEntityViewComponent, hitInfo, hitNormal, true, hitParameters.HitsSelf, hitParameters.targetType);
		}
	}
	/// <summary>
	/// Returns whether any target received damage; _hitTargets is cleared first, so each bucket
	/// sends only its own targets.
	/// </summary>
	private bool ProcessTargetHits(ProjectileNode cwbRocketEntityViewComponent, HitPoint airUnitHit, Dictionary<int, FasterList<Block>> airUnitHits, TargetType airUnitTargetType)
	{
		_hitTargets.Clear();
		if (airUnitHits.Count > 0)
		{
			CollectHits(airUnitHits, cwbRocketEntityViewComponent);
		}
		if (_hitTargets.Count > 0)
		{
			SendHitMessage(airUnitTargetType, ref airUnitHit, cwbRocketEntityViewComponent);
			return true;
		}
		return false;
	}
	private void CollectHits(Dictionary<int, FasterList<Block>> airUnitHits, ProjectileNode cwbRocketEntityViewComponent)
	{
		Dictionary<int, FasterList<Block>>.Enumerator enumerator = airUnitHits.GetEnumerator();
		while (enumerator.MoveNext())
		{
			KeyValuePair<int, FasterList<Block>> current = enumerator.Current;
			int key = current.Key;
			FasterList<Block> value = current.Value;
			SpreadDamage(value, key, cwbRocketEntityViewComponent.iom);
		}
	}
	/// <summary>
	/// Walks the block list backwards and gives each block the same share: tuning D times tuning E
	/// times level, divided by the block count and passed through CeilToInt. For example, 2 × 3 × 5
	/// = 30 over 3 blocks gives 10 per block. Results accumulate in _blockDamage, and the bucket's
	/// dictionary key is passed on to BuildSpreadResults.
	/// </summary>
	private void SpreadDamage(FasterList<Block> alreadyHitUnits, int numberHits, DamageStats rocketDamageComponent)
	{
		_blockDamage.Clear();
		for (int num = alreadyHitUnits.Count - 1; num >= 0; num--)
		{
			Block block = alreadyHitUnits[num];
			_lastHitBlock = block;
			int damageInPercent = Mathf.CeilToInt(rocketDamageComponent.GetTuningD() * rocketDamageComponent.GetTuningE() * rocketDamageComponent.GetLevel() / alreadyHitUnits.Count);
			Collector.CalculateSpread(block, damageInPercent, rocketDamageComponent, ref _blockDamage);
		}
		if (_blockDamage.Count > 0)
		{
			Collector.BuildSpreadResults(numberHits, _blockDamage, ref _hitTargets);
		}
	}
	/// <summary>
	/// The impact point is sent relative to the world position of the first hit target's cell on
	/// its body, timestamped with elapsed seconds from the injected timer.
	/// </summary>
	private void SendHitMessage(TargetType targetType, ref HitPoint airUnitHit, ProjectileNode cwbRocketEntityViewComponent)
	{
		if (_hitTargets.Count > 0)
		{
			Rigidbody body = Targets.GetRigidbody(targetType, _hitTargets[0].targetId);
			Vector3 airUnitLocalImpactPosition = GridConversion.GetWorldPositionFromBody(_hitTargets[0].cell, body, targetType);
			Vector3 playerRelativeImpactPosition = airUnitHit.point - airUnitLocalImpactPosition;
			_shotMessage.Initialize(cwbRocketEntityViewComponent.ion.GetPlayerId(), playerRelativeImpactPosition, airUnitHit.normal, cwbRocketEntityViewComponent.iov.itemDescriptor, _hitTargets, RandomProvider.GetElapsedSeconds(), 0);
			ExecuteFireCommand(targetType, _shotMessage);
		}
	}
	/// <summary>
	/// Team base and fusion tower hits fire the damage event only when HasDamage is set, and always
	/// fire enemy splash. Player hits choose one path from the impact, grounded and explosive
	/// flags, with grounded hits firing both the environment and enemy events. All other target
	/// types get enemy splash.
	/// </summary>
	private void DispatchHitEffects(ProjectileNode cwbRocketEntityViewComponent, ref HitInfo explosionParams)
	{
		Crew rocketEntityReactive = cwbRocketEntityViewComponent.ios;
		switch (explosionParams.TargetKind)
		{
		case TargetType.TeamBase:
		case TargetType.FusionTower:
			if (explosionParams.HasDamage)
			{
				rocketEntityReactive.GetHitProtonium().Dispatch(ref explosionParams);
			}
			rocketEntityReactive.GetHitEnemySplash().Dispatch(ref explosionParams);
			break;
		case TargetType.FusionShield:
			rocketEntityReactive.GetHitShield().Dispatch(ref explosionParams);
			break;
		case TargetType.Player:
			if (explosionParams.HasImpact)
				rocketEntityReactive.GetHitEnemy().Dispatch(ref explosionParams);
			else if (explosionParams.IsGrounded)
			{
				rocketEntityReactive.GetHitEnvironment().Dispatch(ref explosionParams);
				rocketEntityReactive.GetHitEnemy().Dispatch(ref explosionParams);
			}
			else if (!explosionParams.IsExplosive)
				rocketEntityReactive.GetHitEnemy().Dispatch(ref explosionParams);
			else
				rocketEntityReactive.GetHitEnemySplash().Dispatch(ref explosionParams);
			break;
		default:
			rocketEntityReactive.GetHitEnemySplash().Dispatch(ref explosionParams);
			break;
		}
	}
	/// <summary>
	/// Splits the segment into a unit direction and a length, so the ray covers exactly this tick's
	/// movement.
	/// </summary>
	private void FillRay(Vector3 previousPosition, Vector3 currentPosition, out Vector3 fireDirection, out float hitDistance, ref TargetRaycaster.TargetRay d3cast)
	{
		fireDirection = currentPosition - previousPosition;
		hitDistance = fireDirection.magnitude;
		fireDirection /= hitDistance;
		d3cast.Origin = previousPosition;
		d3cast.Direction = fireDirection;
		d3cast.MaxDistance = hitDistance;
	}
	/// <summary>
	/// Only player, team base and fusion tower targets have commands; any other target type sends
	/// nothing.
	/// </summary>
	private void ExecuteFireCommand(TargetType targetType, ShotMessage explosionDamageParameter)
	{
		switch (targetType)
		{
		case TargetType.Player:
			_fireAtPlayerCommand.Inject(explosionDamageParameter).Execute();
			break;
		case TargetType.TeamBase:
			_fireAtBaseCommand.Inject(explosionDamageParameter).Execute();
			break;
		case TargetType.FusionTower:
			_fireAtTowerCommand.Inject(explosionDamageParameter).Execute();
			break;
		}
	}
	/// <summary>
	/// Fills the shared shot state and runs the miss command; rocketRotation receives the hit
	/// normal passed in from ApplyHit.
	/// </summary>
	private void SendMissMessage(ProjectileNode cwbRocketEntityViewComponent, Vector3 rocketPosition, Vector3 rocketRotation, bool hasHasHitTerrain, bool hasBeenCollateral, TargetType targetType)
	{
		int shooterId = cwbRocketEntityViewComponent.ion.GetPlayerId();
		ItemDescriptor itemDescriptor = cwbRocketEntityViewComponent.iov.itemDescriptor;
		float time = RandomProvider.GetElapsedSeconds();
		_shotState.Assign(shooterId, itemDescriptor, rocketPosition, rocketRotation, hasHasHitTerrain, hasBeenCollateral, time, targetType);
		_fireMissCommand.Inject(_shotState);
		_fireMissCommand.Execute();
	}
	/// <summary>
	/// Converts the byte-encoded lock offset to a local position and rotates it by the target
	/// body's rotation, giving the aimed point in world space.
	/// </summary>
	private Vector3 GetLockPosition(int targetId, Byte3 relativeLockPosition)
	{
		Transform transform = Targets.GetRigidbody(TargetType.Player, targetId).transform;
		Vector3 vector = transform.position + transform.rotation * GridConversion.ByteToWorldPosition(relativeLockPosition, TargetType.Player);
		return vector;
	}
	private IEngineNodeDB GetNodesDB()
	{
		return _nodesDB;
	}
	/// <summary>
	/// Set by the framework; GetNodesDB returns it for the per-tick and observer node queries.
	/// </summary>
	public IEngineNodeDB nodesDB
	{
		set
		{
			_nodesDB = value;
		}
	}
	internal struct HitRecord
	{
		public Block airUnitHit;
		public int numberHits;
		public int ricochetsDone;
	}
}
