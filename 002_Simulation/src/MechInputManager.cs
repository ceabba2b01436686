/*
 * Keeps one input handler per mech and drives them all from the frame tick and the physics tick.
 * Mechs are added when the injected event hub reports a step start and removed when it reports
 * step completion, so OnDependenciesInjected must run before any mech appears. The handler type
 * depends on who owns the mech: the local player, a remote client in multiplayer, or an AI
 * otherwise. Leg events and player commands reach handlers by resolving either a game object or
 * the local player id to the dictionary key.
 */
using Common;
using Simulation;
using Simulation.Hardware.Weapons;
using Svelto.Context;
using Svelto.ECS;
using Svelto.IoC;
using Svelto.Ticker;
using System;
using System.Collections.Generic;
using UnityEngine;

internal class MechInputManager : IWaitForFrameworkDestruction, IInjectionListener, ITickable, IPhysicallyTickable, ITickableBase
{
	public MechInputManager()
	{
	}

	/// <summary>
	/// Handlers are wrapped in new delegates each time; removal in OnFrameworkDestroyed still
	/// matches because delegates on the same method and target compare equal.
	/// </summary>
	void IInjectionListener.OnDependenciesInjected()
	{
		this.MechEventsService.AddStepStartedListener(new Action<SlotData>(this.HandleMechCreated));
		this.MechEventsService.AddStepCompletedListener(new Action<MachineRemovedData>(this.HandleMechRemoved));
	}

	void IWaitForFrameworkDestruction.OnFrameworkDestroyed()
	{
		this.MechEventsService.RemoveStepStartedListener(new Action<SlotData>(this.HandleMechCreated));
		this.MechEventsService.RemoveStepCompletedListener(new Action<MachineRemovedData>(this.HandleMechRemoved));
	}

	[Inject]
	public TutorialEventHub MechEventsService
	{
		private get
		{
			return this.mechEventsService;
		}
		set
		{
			this.mechEventsService = value;
		}
	}

	[Inject]
	public TargetLinkIndex IdResolverService
	{
		private get
		{
			return this.idResolverService;
		}
		set
		{
			this.idResolverService = value;
		}
	}

	[Inject]
	public TargetRegistry ObjectLookupService
	{
		private get
		{
			return this.objectLookupService;
		}
		set
		{
			this.objectLookupService = value;
		}
	}

	[Inject]
	public TargetingService TargetFilterService
	{
		private get
		{
			return this.targetFilterService;
		}
		set
		{
			this.targetFilterService = value;
		}
	}

	[Inject]
	public ComponentFactory FactoryService
	{
		private get
		{
			return this.factoryService;
		}
		set
		{
			this.factoryService = value;
		}
	}

	[Inject]
	public TargetHandlerRegistry SharedInputStateService
	{
		protected get
		{
			return this.sharedInputStateService;
		}
		set
		{
			this.sharedInputStateService = value;
		}
	}

	[Inject]
	public CubeDataProvider MechServicesProperty
	{
		protected get
		{
			return this.mechServicesProperty;
		}
		set
		{
			this.mechServicesProperty = value;
		}
	}

	[Inject]
	public ActionRegistry MechStatusProperty
	{
		protected get
		{
			return this.mechStatusProperty;
		}
		set
		{
			this.mechStatusProperty = value;
		}
	}

	/// <summary>
	/// Translates the machine id into the dictionary key; a key with no handler makes Remove a
	/// no-op.
	/// </summary>
	private void HandleMechRemoved(MachineRemovedData removedData)
	{
		int id = this.IdResolverService.GetSecondaryValue(TargetType.Player, removedData.MachineId);
		this.mechs.Remove(id);
	}

	/// <summary>
	/// Stores the handler under the icon's LastWeaponIndex, replacing any handler already at that
	/// key, and then calls Initialize with that key. The local player gets a factory-built
	/// PlayerMechInput using the ground contact mask. Other mechs get a RemoteMechInput in
	/// multiplayer, or an AI-fed PlayerMechInput with the wheel contact mask otherwise.
	/// </summary>
	protected virtual void HandleMechCreated(SlotData buildEntityInfo)
	{
		int entityId = buildEntityInfo.icon.LastWeaponIndex;
		this.hasAnyMech = true;
		if (this.TargetFilterService.IsMe(TargetType.Player, buildEntityInfo.id))
		{
			this.hasPlayerMech = true;
			this.mechs[entityId] = (this.FactoryService.CreateComponent(typeof(PlayerMechInput), new object[]
			{
				buildEntityInfo.icon.Root,
				this.SharedInputStateService,
				buildEntityInfo.icon.Root.GetComponentInChildren<CubeVisual>(),
				LayerMasks.GroundContactMask,
				this.MechServicesProperty,
				this.MechStatusProperty
			}) as PlayerMechInput);
			this.mechs[entityId].Initialize(entityId);
		}
		else if (PlatformInfo.IsMultiplayer())
		{
			this.mechs[entityId] = new RemoteMechInput(buildEntityInfo.icon.Root, this.SharedInputStateService, buildEntityInfo.icon.Root.GetComponentInChildren<MachineInputWrapperRemoteClient>());
			this.mechs[entityId].Initialize(entityId);
		}
		else
		{
			this.mechs[entityId] = new PlayerMechInput(buildEntityInfo.icon.Root, this.SharedInputStateService, buildEntityInfo.icon.Root.GetComponentInChildren<AIInputWrapper>(), LayerMasks.WheelContactMask, this.MechStatusProperty);
			this.mechs[entityId].Initialize(entityId);
		}
	}

	public void Tick(float deltaSec)
	{
		// Counts up only while a player mech exists and stops at 6, because increments are allowed
		// only from 0 through 5.
		if (this.hasPlayerMech && this.hasAnyMech && this.tickCount <= 5)
		{
			this.tickCount++;
		}
		// Handlers must not add or remove mechs while this loop runs, since changing the
		// dictionary invalidates the enumerator and MoveNext throws.
		Dictionary<int, MechInputHandler>.Enumerator enumerator = this.mechs.GetEnumerator();
		while (enumerator.MoveNext())
		{
			enumerator.Current.Value.Tick(deltaSec);
		}
	}

	public void PhysicsTick(float deltaSec)
	{
		if (this.hasPlayerMech && this.hasAnyMech && this.physicsTickCount <= 5)
		{
			this.physicsTickCount++;
		}
		Dictionary<int, MechInputHandler>.Enumerator enumerator = this.mechs.GetEnumerator();
		while (enumerator.MoveNext())
		{
			enumerator.Current.Value.PhysicsTick(deltaSec);
		}
	}

	/// <summary>
	/// Finds the local player's handler through the same id mapping used on removal; does nothing
	/// when that player has no handler.
	/// </summary>
	public void SetPlayerActive(bool active)
	{
		int id = this.IdResolverService.GetSecondaryValue(TargetType.Player, this.TargetFilterService.GetLocalPlayerId());
		MechInputHandler handler;
		if (this.mechs.TryGetValue(id, out handler))
		{
			handler.SetActive(active);
		}
	}

	public void ResetPlayerInput()
	{
		int id = this.IdResolverService.GetSecondaryValue(TargetType.Player, this.TargetFilterService.GetLocalPlayerId());
		MechInputHandler handler;
		if (this.mechs.TryGetValue(id, out handler))
		{
			handler.ResetInput();
		}
	}

	/// <summary>
	/// Forwards the step only to the handler registered for the leg's root object; a key with no
	/// handler is ignored.
	/// </summary>
	public void ApplyLegStep(CubeMechLeg leg)
	{
		GameObject gameObject = ObjectUtilities.GetRootObject(leg.T);
		int key = this.ObjectLookupService.GetId(TargetType.Player, gameObject);
		MechInputHandler handler;
		if (this.mechs.TryGetValue(key, out handler))
		{
			handler.ApplyLegStep(leg);
		}
	}

	/// <summary>
	/// There are three cases. A missing root object drops the input. A root registered as a player
	/// reaches only that player's handler, if one exists. An unregistered root is sent to every
	/// handler.
	/// </summary>
	public void RouteLegInput(CubeMechLeg leg)
	{
		GameObject gameObject = ObjectUtilities.GetRootObject(leg.T);
		if (gameObject != null)
		{
			if (this.ObjectLookupService.ContainsObjectKey(TargetType.Player, gameObject))
			{
				int key = this.ObjectLookupService.GetId(TargetType.Player, gameObject);
				if (this.mechs.ContainsKey(key))
				{
					this.mechs[key].HandleLegInput(leg);
				}
			}
			else
			{
				this.BroadcastLegInput(leg);
			}
		}
	}

	private void BroadcastLegInput(CubeMechLeg leg)
	{
		foreach (KeyValuePair<int, MechInputHandler> keyValuePair in this.mechs)
		{
			keyValuePair.Value.HandleLegInput(leg);
		}
	}

	protected Dictionary<int, MechInputHandler> mechs = new Dictionary<int, MechInputHandler>();

	/// <summary>
	/// Set in HandleMechCreated and not cleared when mechs are removed; the same holds for
	/// hasPlayerMech.
	/// </summary>
	private bool hasAnyMech;

	private int tickCount;

	private int physicsTickCount;

	private bool hasPlayerMech;

	private TutorialEventHub mechEventsService;

	private TargetLinkIndex idResolverService;

	private TargetRegistry objectLookupService;

	private TargetingService targetFilterService;

	private ComponentFactory factoryService;

	private TargetHandlerRegistry sharedInputStateService;

	private CubeDataProvider mechServicesProperty;

	private ActionRegistry mechStatusProperty;
}
