/*
 * Switches player machines between visible and invisible. The local machine toggles on activation
 * input from entity nodes the local player owns. It is revealed again by its own weapon events, by
 * shots that name the local player, and by timer ticks. Other machines are hidden or shown by
 * player-count and int observer notifications. The constructor registers the observers, injection
 * adds the shot handler, nodesDB must be set before any node arrives, and OnFrameworkDestroyed
 * unregisters everything.
 */
using System;
using Network.Events;
using Simulation.Hardware.Weapons;
using Svelto.Context;
using Svelto.DataStructures;
using Svelto.ECS;
using Svelto.IoC;
using Svelto.Observer;
using Svelto.ServiceLayer;
using UnityEngine;

internal sealed class WeaponTargetingEngine5 : IWaitForFrameworkDestruction, IEngine, INodesEngine, IQueryableNodeEngine, IInjectionListener, INodeEngine<INode>
{
	/// <summary>
	/// Subscribes to shot-fired events only after injection has filled FrameworkEvents.
	/// OnFrameworkDestroyed removes the same handler.
	/// </summary>
	void IInjectionListener.OnDependenciesInjected()
	{
		MachineEventRelay dependencyResolver = this.FrameworkEvents;
		dependencyResolver.AddOnShotFired(new Action<WeaponTargetState>(this.OnTargetStateChanged));
	}
	
	/// <summary>
	/// Receives both machine nodes and per-player entity nodes, and Add and Remove branch on which
	/// kind arrives.
	/// </summary>
	Type[] INodesEngine.AcceptedNodes()
	{
		return new Type[]
		{
			typeof(MachineEntityNode2),
			typeof(EntityNode)
		};
	}

	void INodeEngine<INode>.Add(INode obj)
	{
		if (obj is MachineEntityNode2)
		{
			MachineEntityNode2 friendGroupGameObjectEntity = obj as MachineEntityNode2;
			// The machine ID maps to an owning player ID, which decides whether the local player
			// owns this machine.
			int playerID = this.OwnershipService.GetValue(TargetType.Player, friendGroupGameObjectEntity.ID);
			friendGroupGameObjectEntity.movement.ownedByMe = this.TargetLookup.IsMe(TargetType.Player, playerID);
			friendGroupGameObjectEntity.movement.ownerId = playerID;
			// A flag of true means visible, so each added machine starts visible.
			friendGroupGameObjectEntity.ownership.SetFlag(true);
			// Only the local player's machine gets weapon-event refreshes and is stored as
			// ownMachineId. If several qualify, the last one added wins.
			if (friendGroupGameObjectEntity.movement.ownedByMe)
			{
				friendGroupGameObjectEntity.weapons.GetWeaponEventDispatcher().subscribers += new Action<wa, int>(this.OnWeaponEvent);
				this.ownMachineId = friendGroupGameObjectEntity.ID;
			}
		}
		else if (obj is EntityNode)
		{
			EntityNode entity_onlinePlayerComponent = obj as EntityNode;
			// Only entity nodes marked as owned by the local player can toggle visibility through
			// activation.
			if (entity_onlinePlayerComponent.StateComponent.weaponOwnedByMe)
			{
				entity_onlinePlayerComponent.InputComponent.activate.subscribers += new Action<ActivationEvent, int>(this.OnActivation);
			}
		}
	}
	
	/// <summary>
	/// Checks the same flags as Add to detach the handlers Add attached. A new delegate over the
	/// same target and method matches the one that was subscribed.
	/// </summary>
	void INodeEngine<INode>.Remove(INode obj)
	{
		if (obj is MachineEntityNode2)
		{
			MachineEntityNode2 eng_friendGroupGameObjectEntity = obj as MachineEntityNode2;
			if (eng_friendGroupGameObjectEntity.movement.ownedByMe)
			{
				eng_friendGroupGameObjectEntity.weapons.GetWeaponEventDispatcher().subscribers -= new Action<wa, int>(this.OnWeaponEvent);
			}
		}
		else if (obj is EntityNode)
		{
			EntityNode entity_onlinePlayerComponent = obj as EntityNode;
			if (entity_onlinePlayerComponent.StateComponent.weaponOwnedByMe)
			{
				entity_onlinePlayerComponent.InputComponent.activate.subscribers -= new Action<ActivationEvent, int>(this.OnActivation);
			}
		}
	}
	
	/// <summary>
	/// Undoes the shot-fired subscription from injection and the three observer actions added in
	/// the constructor.
	/// </summary>
	void IWaitForFrameworkDestruction.OnFrameworkDestroyed()
	{
		MachineEventRelay dependencyResolver = this.FrameworkEvents;
		dependencyResolver.RemoveOnShotFired(new Action<WeaponTargetState>(this.OnTargetStateChanged));
		this.floatObserver.RemoveAction(new ObserverAction<float>(this.OnTimerTick));
		this.playerCountObserver.RemoveAction(new ObserverAction<int>(this.OnShowRequested));
		this.intObserver.RemoveAction(new ObserverAction<int>(this.OnHideRequested));
	}
	
	[Inject]
	internal TargetingService TargetLookup
	{
		private get
		{
			return targetLookup;
		}
		set
		{
			targetLookup = value;
		}
	}
	
	[Inject]
	internal TargetLinkIndex OwnershipService
	{
		private get
		{
			return ownershipService;
		}
		set
		{
			ownershipService = value;
		}
	}
	
	[Inject]
	internal MachineEventRelay FrameworkEvents
	{
		private get
		{
			return frameworkEvents;
		}
		set
		{
			frameworkEvents = value;
		}
	}
	
	[Inject]
	internal IEventDispatcher NetworkEvents
	{
		private get
		{
			return networkEvents;
		}
		set
		{
			networkEvents = value;
		}
	}
	
	[Inject]
	internal IServiceRequestFactory RequestFactory
	{
		private get
		{
			return requestFactory;
		}
		set
		{
			requestFactory = value;
		}
	}
	
	[Inject]
	internal apz MaterialService
	{
		private get
		{
			return materialService;
		}
		set
		{
			materialService = value;
		}
	}
	
	public WeaponTargetingEngine5(PlayerCountObserver addFriendService, IntraNamespaceIntObserver acceptInvitationsService, FloatObserver clanInvitationCircleTimer)
	{
		playerCountObserver = addFriendService;
		intObserver = acceptInvitationsService;
		floatObserver = clanInvitationCircleTimer;
		// Observer actions are added here and removed in OnFrameworkDestroyed.
		clanInvitationCircleTimer.AddAction(new ObserverAction<float>(this.OnTimerTick));
		addFriendService.AddAction(new ObserverAction<int>(this.OnShowRequested));
		acceptInvitationsService.AddAction(new ObserverAction<int>(this.OnHideRequested));
		// Both material setters are built once, so the same delegates go to the material service
		// on every call.
		this.ownMaterialSetter = new Action<Material, int>(this.ApplyOwnMaterial);
		// Finds the first entity node whose machineId equals the second argument and copies its
		// remote invisibility material onto m, shader first. Nothing changes if no node matches.
		this.remoteMaterialSetter = delegate(Material m, int onlinePlayerId)
		{
			FasterReadOnlyListCast<INode, EntityNode> list = this.GetNodesDB().QueryNodes<EntityNode>();
			for (int i = 0; i < list.Count; i++)
			{
				EntityNode vcomponent_onlinePlayerComponent = list[i];
				if (vcomponent_onlinePlayerComponent.StateComponent.machineId == onlinePlayerId)
				{
					Material sourceMaterial = vcomponent_onlinePlayerComponent.RenderComponent.GetRemoteInvisibilityMaterial();
					m.shader = sourceMaterial.shader;
					CopyMaterialProperties(m, sourceMaterial);
					return;
				}
			}
		};
	}
	
	private void OnWeaponEvent(wa character, int th_39)
	{
		// Any weapon event from the owned machine reveals it if it is hidden.
		this.RefreshOwnMachine();
	}
	
	private void OnTargetStateChanged(WeaponTargetState dependencyInfo)
	{
		MachineEntityNode2 vcomponent_friendGroupGameObjectEntity;
		if (this.GetNodesDB().QueryNode<MachineEntityNode2>(this.ownMachineId, out vcomponent_friendGroupGameObjectEntity))
		{
			int value = this.OwnershipService.GetValue(TargetType.Player, this.ownMachineId);
			// Refreshes only when the shot names the own player as its primary or secondary index.
			// With own player 7, indexes 3 and 7 refresh, while 3 and 4 do not.
			if (dependencyInfo.primaryIndex == value || dependencyInfo.secondaryIndex == value)
			{
				this.RefreshOwnMachine();
			}
		}
	}
	
	private void OnTimerTick(ref float ignored)
	{
		this.RefreshOwnMachine();
	}
	
	public void OnShowRequested(ref int playerId)
	{
		// Passes false, which switches that player's machine to invisible.
		this.ApplyVisibility(playerId, false);
	}
	
	public void OnHideRequested(ref int playerId)
	{
		// Passes true, which makes that player's machine visible again.
		this.ApplyVisibility(playerId, true);
	}
	
	private void ApplyVisibility(int playerId, bool groupVisible)
	{
		// Maps the player ID to a machine ID. Nothing happens if no machine node has that ID.
		int value = this.OwnershipService.GetSecondaryValue(TargetType.Player, playerId);
		MachineEntityNode2 machine;
		if (this.GetNodesDB().QueryNode<MachineEntityNode2>(value, out machine))
		{
			// pnt is called when becoming visible, and pns with remoteMaterialSetter when becoming
			// invisible.
			if (groupVisible)
			{
				this.MaterialService.pnt(machine.audio.GetRenderers(), value);
			}
			else
			{
				this.MaterialService.pns(machine.audio.GetRenderers(), value, this.remoteMaterialSetter);
			}
			machine.ownership.SetFlag(groupVisible);
			// Only the first entity node on that machine has its state objects swapped. Hiding
			// turns the invisible object on and the visible one off.
			FasterReadOnlyListCast<INode, EntityNode> list = this.GetNodesDB().QueryNodes<EntityNode>();
			for (int i = 0; i < list.Count; i++)
			{
				EntityNode entity = list[i];
				if (entity.StateComponent.machineId == value)
				{
					bth networkComponent = entity.NetworkComponent;
					networkComponent.GetInvisibleStateObject().SetActive(!groupVisible);
					networkComponent.GetVisibleObject().SetActive(groupVisible);
					break;
				}
			}
		}
	}
	
	private void RefreshOwnMachine()
	{
		MachineEntityNode2 vcomponent_friendGroupGameObjectEntity;
		// This only reveals. If the own machine is missing or already visible, nothing happens.
		// After showing, OnFlagChanged is dispatched with ownMachineId.
		if (this.GetNodesDB().QueryNode<MachineEntityNode2>(this.ownMachineId, out vcomponent_friendGroupGameObjectEntity) && !vcomponent_friendGroupGameObjectEntity.ownership.GetFlag())
		{
			this.ShowMachine(vcomponent_friendGroupGameObjectEntity);
			vcomponent_friendGroupGameObjectEntity.ownership.GetOnFlagChanged().Dispatch(ref this.ownMachineId);
		}
	}
	
	private void OnActivation(ActivationEvent activation, int onlinePlayerId)
	{
		EntityNode vcomponent_onlinePlayerComponent;
		if (this.GetNodesDB().QueryNode<EntityNode>(onlinePlayerId, out vcomponent_onlinePlayerComponent))
		{
			int machineId = vcomponent_onlinePlayerComponent.StateComponent.machineId;
			MachineEntityNode2 machine;
			if (this.GetNodesDB().QueryNode<MachineEntityNode2>(machineId, out machine))
			{
				// Activation toggles the machine: a visible one is hidden and a hidden one is
				// shown. Only showing dispatches OnFlagChanged.
				if (machine.ownership.GetFlag())
				{
					this.HideMachine(machine);
				}
				else
				{
					this.ShowMachine(machine);
					machine.ownership.GetOnFlagChanged().Dispatch(ref machineId);
				}
			}
		}
	}
	
	private void HideMachine(MachineEntityNode2 friendGroupGameObjectEntity)
	{
		this.SetVisibility(friendGroupGameObjectEntity, false);
	}
	
	private void ShowMachine(MachineEntityNode2 friendGroupGameObjectEntity)
	{
		this.SetVisibility(friendGroupGameObjectEntity, true);
	}
	
	/// <summary>
	/// The passed machine receives the visibility dispatch and the flag. Materials, the entity
	/// lookup and the broadcast data use ownMachineId and the local player ID.
	/// </summary>
	private void SetVisibility(MachineEntityNode2 friendGroupGameObjectEntity, bool toggleVisible)
	{
		// networkData is one reused instance, refilled with the local player ID before each
		// broadcast.
		this.networkData.agkj(this.TargetLookup.GetLocalPlayerId());
		if (toggleVisible)
		{
			this.NetworkEvents.SendEvent(NetworkEvent.BroadcastVisible, this.networkData);
			this.MaterialService.pnt(friendGroupGameObjectEntity.audio.GetRenderers(), this.ownMachineId);
		}
		else
		{
			this.NetworkEvents.SendEvent(NetworkEvent.BroadcastInvisible, this.networkData);
			this.MaterialService.pns(friendGroupGameObjectEntity.audio.GetRenderers(), this.ownMachineId, this.ownMaterialSetter);
		}
		// d stays 0 when no entity node matches ownMachineId; otherwise it takes that entity's
		// physics factor.
		float d = 0f;
		FasterReadOnlyListCast<INode, EntityNode> list = this.GetNodesDB().QueryNodes<EntityNode>();
		for (int i = 0; i < list.Count; i++)
		{
			EntityNode entity = list[i];
			if (entity.StateComponent.machineId == this.ownMachineId)
			{
				bth networkComponent = entity.NetworkComponent;
				networkComponent.GetInvisibleStateObject().SetActive(!toggleVisible);
				networkComponent.GetVisibleObject().SetActive(toggleVisible);
				d = entity.PhysicsComponent.GetFactor();
				break;
			}
		}
		bool isInvisible = !toggleVisible;
		// visibilityData is a struct field filled in place and dispatched by ref, so listeners
		// read this call's values.
		this.visibilityData.aapa(isInvisible, this.ownMachineId, d);
		friendGroupGameObjectEntity.weapons.GetOnVisibilityChanged().Dispatch(ref this.visibilityData);
		// The flag is set after the dispatch, so listeners still read the previous state.
		friendGroupGameObjectEntity.ownership.SetFlag(toggleVisible);
	}
	
	/// <summary>
	/// Same lookup as remoteMaterialSetter, but it copies the own invisibility material.
	/// </summary>
	private void ApplyOwnMaterial(Material playerMaterial, int friendId)
	{
		FasterReadOnlyListCast<INode, EntityNode> list = this.GetNodesDB().QueryNodes<EntityNode>();
		for (int i = 0; i < list.Count; i++)
		{
			EntityNode entity = list[i];
			if (entity.StateComponent.machineId == friendId)
			{
				Material sourceMaterial = entity.RenderComponent.GetOwnInvisibilityMaterial();
				playerMaterial.shader = sourceMaterial.shader;
				CopyMaterialProperties(playerMaterial, sourceMaterial);
				break;
			}
		}
	}
	
	/// <summary>
	/// Copies two textures, six floats and one color from b onto a by property name. Callers assign
	/// the shader before calling this.
	/// </summary>
	private static void CopyMaterialProperties(Material a, Material b)
	{
		a.SetTexture(ObfuscatedStrings.GetString(1517135591), b.GetTexture(ObfuscatedStrings.GetString(1517135591)));
		a.SetTexture(ObfuscatedStrings.GetString(1517135565), b.GetTexture(ObfuscatedStrings.GetString(1517135565)));
		a.SetFloat(ObfuscatedStrings.GetString(1517135549), b.GetFloat(ObfuscatedStrings.GetString(1517135549)));
		a.SetFloat(ObfuscatedStrings.GetString(1517135534), b.GetFloat(ObfuscatedStrings.GetString(1517135534)));
		a.SetFloat(ObfuscatedStrings.GetString(1517135504), b.GetFloat(ObfuscatedStrings.GetString(1517135504)));
		a.SetFloat(ObfuscatedStrings.GetString(1517135486), b.GetFloat(ObfuscatedStrings.GetString(1517135486)));
		a.SetFloat(ObfuscatedStrings.GetString(1517135462), b.GetFloat(ObfuscatedStrings.GetString(1517135462)));
		a.SetFloat(ObfuscatedStrings.GetString(1517135438), b.GetFloat(ObfuscatedStrings.GetString(1517135438)));
		a.SetColor(ObfuscatedStrings.GetString(1517135414), b.GetColor(ObfuscatedStrings.GetString(1517135414)));
	}
	
	/// <summary>
	/// Every node query goes through here, so the nodesDB setter must run before any node or event
	/// is handled.
	/// </summary>
	private IEngineNodeDB GetNodesDB()
	{
		return this.nodesDBReference;
	}
	
	public IEngineNodeDB nodesDB
	{
		set { this.nodesDBReference = value; }
	}

	private Action<Material, int> ownMaterialSetter;
	
	private Action<Material, int> remoteMaterialSetter;
	
	private VisibilityChangeData networkData = new VisibilityChangeData();
	private ccp visibilityData = default(ccp);
	
	private TargetingService targetLookup;
	
	private TargetLinkIndex ownershipService;
	
	private MachineEventRelay frameworkEvents;
	
	private IEventDispatcher networkEvents;
	
	private IServiceRequestFactory requestFactory;
	
	private apz materialService;

	private PlayerCountObserver playerCountObserver;

	private IntraNamespaceIntObserver intObserver;

	private FloatObserver floatObserver;

	/// <summary>
	/// ID of the local player's machine, set in Add; it is 0 until then.
	/// </summary>
	private int ownMachineId;

	private IEngineNodeDB nodesDBReference;
}
