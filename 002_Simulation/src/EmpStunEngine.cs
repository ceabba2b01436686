/*
 * Applies EMP stuns to machines within reach of an activated EMP locator, and mirrors stuns
 * reported over the network. Each EmpStunNode added to the engine subscribes OnEmpStunActivated,
 * and removing the node unsubscribes it. On activation, the engine tests either the local player's
 * machine, for locators not on the local team, or every player's machine when affectAllPlayers is
 * set. A stun within horizontal range sets the stun state and timer and notifies listeners. For
 * machines not owned by AI, it also broadcasts a network event and a local dispatch. The
 * constructor registers the network handler, and OnFrameworkDestroyed removes it.
 */
using Network.Events;
using Simulation;
using Simulation.Hardware.Weapons;
using Svelto.Context;
using Svelto.ECS;
using Svelto.Observer;
using System.Collections.Generic;
using UnityEngine;

internal sealed class EmpStunEngine : Svelto.Context.IWaitForFrameworkDestruction, Svelto.ECS.IEngine, Svelto.ECS.INodesEngine, Svelto.ECS.IQueryableNodeEngine, Svelto.ECS.INodeEngine<Svelto.ECS.INode>
{
	public EmpStunEngine(bool affectAllPlayers, IActionRegistry registry)
	{
		this.affectAllPlayers = affectAllPlayers;
		actionRegistry = registry;
		// Paired with the RemoveAction call in OnFrameworkDestroyed.
		actionRegistry.AddAction(new Svelto.Observer.ObserverAction<global::MachineStunnedData>(OnNetworkStunnedMachine));
	}

	System.Type[] Svelto.ECS.INodesEngine.AcceptedNodes()
	{
		return new System.Type[1] { typeof(EmpStunNode) };
	}

	void Svelto.ECS.INodeEngine<Svelto.ECS.INode>.Add(Svelto.ECS.INode node)
	{
		if (node is global::EmpStunNode)
		{
			global::EmpStunNode empNode = (node as global::EmpStunNode);
			// Each added node must go through Remove as well. Otherwise the subscription keeps
			// this engine attached to that component.
			empNode.vbs.activateEmpStun.subscribers += this.OnEmpStunActivated;
		}
	}

	void Svelto.ECS.INodeEngine<Svelto.ECS.INode>.Remove(Svelto.ECS.INode node)
	{
		if (node is global::EmpStunNode)
		{
			global::EmpStunNode empNode = (node as global::EmpStunNode);
			empNode.vbs.activateEmpStun.subscribers -= this.OnEmpStunActivated;
		}
	}

	[Svelto.IoC.Inject]
	internal global::TargetingService TargetingService
	{
		private get
		{
			return targetingService;
		}

		set
		{
			targetingService = value;
		}
	}

	[Svelto.IoC.Inject]
	internal global::TargetLinkIndex TargetSelector
	{
		private get
		{
			return targetSelector;
		}

		set
		{
			targetSelector = value;
		}
	}

	[Svelto.IoC.Inject]
	internal global::VisibilityState EventPublisher
	{
		private get
		{
			return eventPublisher;
		}

		set
		{
			eventPublisher = value;
		}
	}

	[Svelto.IoC.Inject]
	internal global::IEventDispatcher NetworkEventSender
	{
		private get
		{
			return networkEventSender;
		}

		set
		{
			networkEventSender = value;
		}
	}

	[Svelto.IoC.Inject]
	internal global::MachineStunnedObservable LocalDispatcher
	{
		private get
		{
			return localDispatcher;
		}

		set
		{
			localDispatcher = value;
		}
	}

	private global::Svelto.ECS.IEngineNodeDB GetNodesDb()
	{
		return nodesDb;
	}

	public global::Svelto.ECS.IEngineNodeDB nodesDB
	{
		set
		{
			nodesDb = value;
		}
	}

	public void OnFrameworkDestroyed()
	{
		actionRegistry.RemoveAction(new Svelto.Observer.ObserverAction<global::MachineStunnedData>(OnNetworkStunnedMachine));
	}

	private void OnEmpStunActivated(global::Simulation.IEmpStunActivationComponent component, int empLocatorId)
	{
		// Resolved on first activation and cached. It stays -1, and is retried, until the lookup
		// returns a non-negative id.
		if (localPlayerMachineId < 0)
		{
			localPlayerMachineId = TargetSelector.GetSecondaryValue(global::Simulation.Hardware.Weapons.TargetType.Player, TargetingService.GetLocalPlayerId());
		}

		global::EmpStunNode empNode;
		// Activations whose locator id has no EmpStunNode are ignored.
		if (GetNodesDb().QueryNode<global::EmpStunNode>(empLocatorId, out empNode))
		{
			// Without affectAllPlayers, only the local player's machine is tested, and only for
			// locators off the local team. With it, every player's machine is tested and team is
			// not checked.
			if (!affectAllPlayers)
			{
				if (!empNode.vbt.isOnMyTeam)
				{
					TryStunMachine(empNode, empLocatorId, localPlayerMachineId);
				}
			}
			else
			{
				System.Collections.Generic.List<int> playerIds = TargetingService.aanr(global::Simulation.Hardware.Weapons.TargetType.Player);
				System.Collections.Generic.List<int>.Enumerator enumerator = playerIds.GetEnumerator();
				while (enumerator.MoveNext())
				{
					// Each player id is mapped to its machine id through the target selector
					// before the range test.
					int machineId = TargetSelector.GetSecondaryValue(global::Simulation.Hardware.Weapons.TargetType.Player, enumerator.Current);
					TryStunMachine(empNode, empLocatorId, machineId);
				}
			}
		}
	}

	private void TryStunMachine(global::EmpStunNode empNode, int empLocatorId, int machineId)
	{
		global::MachineStunNode machineNode;
		// Ids without a MachineStunNode are skipped silently.
		if (GetNodesDb().QueryNode<global::MachineStunNode>(machineId, out machineNode))
		{
			UnityEngine.Vector3 offset = machineNode.positionComponent.GetRigidbody().worldCenterOfMass - empNode.vbv.empLocatorTransform.position;
			// Height is ignored because the offset is flattened onto the horizontal plane.
			// Example: offset (3,10,4) becomes (3,0,4), with squared length 25. A range of 5 gives
			// 25 ≤ 25, so the boundary counts as a hit.
			UnityEngine.Vector3 flatOffset = UnityEngine.Vector3.ProjectOnPlane(offset, UnityEngine.Vector3.up);
			float range = empNode.vbu.range;
			if (UnityEngine.Vector3.SqrMagnitude(flatOffset) <= range * range)
			{
				machineNode.stunComponent.stunned = true;
				machineNode.stunComponent.stunningEmpLocator = empLocatorId;
				machineNode.stunComponent.stunTimer = empNode.vbw.stunDuration;
				// Listeners on the component are notified for every stun, including machines owned
				// by AI.
				machineNode.stunComponent.machineStunned.Dispatch(ref machineId);
				if (!machineNode.movementComponent.ownedByAi)
				{
					// statusPacket and machineStunnedData are reused fields, so each stun
					// overwrites the previous values before sending.
					statusPacket.Set(machineId, true, machineNode.movementComponent.ownerId);
					NetworkEventSender.SendEvent(global::Network.Events.NetworkEvent.BroadcastSpawnEmpMachineEffect, statusPacket);
					machineStunnedData.SetValues(machineId, true);
					LocalDispatcher.Dispatch(ref machineStunnedData);
				}
			}
		}
	}

	private void OnNetworkStunnedMachine(ref global::MachineStunnedData data)
	{
		global::MachineStunNode machineNode;
		if (GetNodesDb().QueryNode<global::MachineStunNode>(data.machineId, out machineNode))
		{
			// Network data can clear a stun as well as set it. The timer and locator id are left
			// untouched here.
			machineNode.stunComponent.stunned = data.isStunned;
			machineNode.stunComponent.remoteMachineStunned.Dispatch(ref data.machineId);
		}
	}

	private Svelto.ECS.IEngineNodeDB nodesDb;

	private bool affectAllPlayers;

	private int localPlayerMachineId = -1;

	private global::IActionRegistry actionRegistry;

	private global::TargetingService targetingService;

	private global::TargetLinkIndex targetSelector;

	private global::VisibilityState eventPublisher;

	private global::IEventDispatcher networkEventSender;

	private global::MachineStunnedObservable localDispatcher;

	private global::StatusPacket statusPacket = new global::StatusPacket();

	private global::MachineStunnedData machineStunnedData = new global::MachineStunnedData(0, false);
}
