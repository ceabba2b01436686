/*
 * Counts down stun timers each tick for stunned machines owned by this client or by AI. When a
 * timer runs out, it clears the stun and dispatches the machine id on the stun component. For a
 * locally owned machine it also re-enables the visibility state, sends an EMP effect network event
 * and dispatches stunned data, all marked false. AI-owned machines get only the local reset.
 */
using Network.Events;
using Simulation;
using Svelto.ECS;
using Svelto.IoC;
using Svelto.Ticker;

class StunnedMachineEngine : IEngine, IQueryableNodeEngine, ITickable
{
	public StunnedMachineEngine()
	{
	}

	[Inject] internal VisibilityState MachineStateService { private get { return __machineStateService; } set { __machineStateService = value; } }
	[Inject] internal IEventDispatcher NetworkEventSender { private get { return __networkEventSender; } set { __networkEventSender = value; } }
	[Inject] internal MachineStunnedObservable StunnedDataDispatcher { private get { return __stunnedDataDispatcher; } set { __stunnedDataDispatcher = value; } }

	IEngineNodeDB __GetNodeDB()
	{
		return this.__nodesDB;
	}

	public IEngineNodeDB nodesDB { set { this.__nodesDB = value; } }

	public void Tick(float deltaSec)
	{
		var _ds7 = __GetNodeDB().QueryNodes<MachineStunNode>();
		var _ds7_enumerator = _ds7.GetEnumerator();

		while (_ds7_enumerator.MoveNext())
			{
				MachineStunNode _a0 = _ds7_enumerator.Current;
				var _a0_0 = _a0.stunComponent;
				var _a0_1 = _a0.movementComponent;
				// Machines owned by neither this client nor AI are never counted down here.
				if(_a0_0.stunned == true&&(_a0_1.ownedByMe || _a0_1.ownedByAi) == true)
				{
					int _i1 = _a0.ID;
					float _d2;
					// A timer of 0.05 with deltaSec 0.1 becomes -0.05 and ends the stun this tick.
					_a0_0.stunTimer = _d2 = (_a0_0.stunTimer-deltaSec);
					var _d3 = _d2;
					if (_d3 <= 0f)
					{
						if (_a0.movementComponent.ownedByAi == false)
						{
							MachineStateService.IsEnabled = true;
						}
						_a0_0.stunned = false;
						_a0_0.machineStunned.Dispatch(ref _i1);

						// The same packet and data objects are reused for every machine instead of
						// allocating per event.
						if (_a0.movementComponent.ownedByAi == false)
						{
							machineEMPNetworkInfo.Set(_i1,false,_a0.movementComponent.ownerId);
							NetworkEventSender.SendEvent(NetworkEvent.BroadcastSpawnEmpMachineEffect, machineEMPNetworkInfo);

							machineStunnedData.SetValues(_i1,false);
							StunnedDataDispatcher.Dispatch(ref machineStunnedData);
						}
					}
				}
			}
	}

	VisibilityState __machineStateService;
	IEventDispatcher __networkEventSender;
	MachineStunnedObservable __stunnedDataDispatcher;
	IEngineNodeDB __nodesDB;
	StatusPacket machineEMPNetworkInfo = new StatusPacket();
	MachineStunnedData machineStunnedData = new MachineStunnedData(0, false);
}
