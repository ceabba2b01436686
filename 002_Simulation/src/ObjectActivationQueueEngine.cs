/*
 * Reacts to hits on turret nodes: for each hit it resolves the attacker and hit positions, passes
 * them with the owner's latest game event data to the projectile spawner, fires the node's four
 * hit dispatchers, and for locally owned turrets publishes the last hit time. Owner event data is
 * kept per owner ID, seeded with zeros when a node is added and replaced by observer updates. Tick
 * separately activates queued GameObjects one at a time.
 */
using System.Collections.Generic;
using Svelto.IoC;
using UnityEngine;

internal sealed class ObjectActivationQueueEngine : Svelto.ECS.SingleNodeEngine<TurretNode>, Svelto.ECS.IEngine, Svelto.ECS.IQueryableNodeEngine, Svelto.Ticker.ITickable, Svelto.Ticker.ITickableBase
{
	private FloatObservable _hitTimeObservable;
	private float _lastReceivedDamageTime;

	private Dictionary<int, GameEventData> _moveSpeedDict = 
		new Dictionary<int, GameEventData>(30);
	private Queue<GameObject> _activeBeforeHandleTickWithZeroCost = new Queue<GameObject>();

	private float _delayTime = 0.2f;

	public ObjectActivationQueueEngine(FloatObservable hitTimeObservable, GameEventObserver eventObserver)
	{
		_hitTimeObservable = hitTimeObservable;
		eventObserver.AddAction(new Svelto.Observer.ObserverAction<GameEventData>(OnSpeedUpdate));
	}

	[Inject] internal ProjectileSpawner MovementResolver
	{
		get; private set;
	}

	[Inject] internal TargetHandlerRegistry2 ConfigProvider
	{
		get; private set;
	}

	public void Tick(float deltaSec)
	{
		// One object is activated per pass once the level time passes the gate; with more left the
		// gate moves 0.2 s ahead, so three queued objects activate at roughly t, t+0.2 and t+0.4.
		if (_activeBeforeHandleTickWithZeroCost.Count > 0 && Time.timeSinceLevelLoad > _lastReceivedDamageTime)
		{
			GameObject go = _activeBeforeHandleTickWithZeroCost.Dequeue();
			go.SetActive(true);
			if (_activeBeforeHandleTickWithZeroCost.Count > 0)
				_lastReceivedDamageTime = Time.timeSinceLevelLoad + _delayTime;
		}
	}

	protected override void Add(TurretNode entity)
	{
		entity.hitComponent.onHit.subscribers += OnDamage;

		// Seeding the entry lets OnDamage read data for an added node's owner before any update
		// arrives.
		_moveSpeedDict[entity.ownerComponent.ownerId] = new GameEventData(0, 0, 0, false, new Byte3(0, 0, 0));
	}

	protected override void Remove(TurretNode entity)
	{
		entity.hitComponent.onHit.subscribers -= OnDamage;

		_moveSpeedDict.Remove(entity.ownerComponent.ownerId);
	}

	private void OnSpeedUpdate(ref GameEventData data)
	{
		_moveSpeedDict[data.id] = data;
	}

	private void OnDamage(HitEventSource source, int nodeId)
	{
		TurretNode target;
		// A hit on a node no longer in the database does nothing.
		if (GetNodesDB().QueryNode<TurretNode>(nodeId, out target))
		{
			Vector3 attackerPos = AimDirectionCalculator.GetTargetPosition(target.aimData);
			Vector3 selfPos = source.hitPosition;
			GameEventData data = _moveSpeedDict[target.ownerComponent.ownerId];
			MovementResolver.Spawn(ref target, ref attackerPos, ref selfPos, ref data);
			target.hitDispatchers.onHitReceived.Dispatch(ref nodeId);
			target.hitDispatchers.onHitFlash.Dispatch(ref nodeId);
			target.hitDispatchers.onHitSound.Dispatch(ref nodeId);
			target.hitDispatchers.onHitEffect.Dispatch(ref nodeId);

			if (target.ownerComponent.isLocal)
			{
				float timeout = target.timerComponent.lastHitTime;
				_hitTimeObservable.Dispatch(ref timeout);
			}
		}
	}

	Svelto.ECS.IEngineNodeDB _nodesDB;

	private Svelto.ECS.IEngineNodeDB GetNodesDB()
	{
		return _nodesDB;
	}

	public Svelto.ECS.IEngineNodeDB nodesDB
	{
		set { _nodesDB = value; }
	}
}
