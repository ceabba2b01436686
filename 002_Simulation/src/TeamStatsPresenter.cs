/*
 * Several independent game classes sit here, each wired to its services by property injection and
 * framework callbacks. The most involved are a teleport engine and an assist bonus engine. The
 * teleport engine raycasts from the screen centre, moves the landing point clear of geometry and
 * under the ceiling, then writes the result to the node and broadcasts it. The assist bonus engine
 * totals each shooter's damage per bot and, when a hit is locked, sends the shooters whose share
 * passed a threshold. The rest cover team stats updates, mech leg particle effects, a message bus,
 * a staged promo award animation, and small request, descriptor and options types.
 */
using System;
using System.Collections.Generic;
using ExitGames.Client.Photon;
using Network.Events;
using Simulation;
using Simulation.SinglePlayer;
using Svelto.Context;
using Svelto.DataStructures;
using Svelto.ECS;
using Svelto.IoC;
using Svelto.ServiceLayer;
using UnityEngine;

/// <summary>
/// Routes per-team stat changes to one view: the local player's team animates its updates and every
/// other team updates without animation.
/// </summary>
sealed class TeamStatsPresenter : IWaitForFrameworkDestruction, IInjectionListener, IStatsListener
{
    [Inject]
    public EventRegistry StatsCallbackRegistry
    {
        private get
        {
            return this.statsCallbackRegistry;
        }
        set
        {
            this.statsCallbackRegistry = value;
        }
    }

    [Inject]
    public PlayerTeamService TeamIdRegistry
    {
        private get
        {
            return this.teamIdRegistry;
        }
        set
        {
            this.teamIdRegistry = value;
        }
    }

    [Inject]
    public StatsRegistry ContextInjector
    {
        private get
        {
            return this.contextInjector;
        }
        set
        {
            this.contextInjector = value;
        }
    }

    /// <summary>
    /// Runs once injection finishes and subscribes one handler per team id. The handlers use
    /// teamStatsView, so SetTeamStatsView must have been called before any value change is raised,
    /// or the handler dereferences null.
    /// </summary>
    void IInjectionListener.OnDependenciesInjected()
    {
        var localPlayerTeamID = this.TeamIdRegistry.GetTeamId();
        var teamIDs = this.TeamIdRegistry.GetTeamIds();
        var enumerator = teamIDs.GetEnumerator();

        while (enumerator.MoveNext())
        {
            int current = enumerator.Current;

            // Only the local team gets the method group; other teams get an inline delegate that
            // passes false for the animation flag.
            if (current == localPlayerTeamID)
            {
                this.StatsCallbackRegistry.AddValueChangedHandler(current, new EventRegistry.ValueChangedHandler(this.UpdateStatsWithAnimation));
            }
            else
            {
                this.StatsCallbackRegistry.AddValueChangedHandler(current, delegate(float delta)
                {
                    this.teamStatsView.UpdateStats(false, delta);
                });
            }
        }
    }

    /// <summary>
    /// Undoes the registration made in SetTeamStatsView when the framework tears down.
    /// </summary>
    public void OnFrameworkDestroyed()
    {
        this.ContextInjector.Unregister(this);
    }

    public void SetStyle(ScreenLayer topBarStyle)
    {
        ScreenLayer topBarStyle2 = topBarStyle;

        // Only PvEArcade hides the view; any other layer leaves its visibility unchanged.
        if (topBarStyle2 == ScreenLayer.PvEArcade)
        {
            this.teamStatsView.Hide();
        }
    }

    /// <summary>
    /// Stores the view first and registers with the stats registry second, so the view is set
    /// before this presenter is reachable through the registry.
    /// </summary>
    public void SetTeamStatsView(Simulation.TeamBaseStatsView baseStatsView)
    {
        this.teamStatsView = baseStatsView;
        this.ContextInjector.Register(this);
    }

    /// <summary>
    /// Public so it can serve directly as the local team's ValueChangedHandler; true asks the view
    /// to animate.
    /// </summary>
    public void UpdateStatsWithAnimation(float value)
    {
        this.teamStatsView.UpdateStats(true, value);
    }

    /// <summary>
    /// Stays null until SetTeamStatsView is called.
    /// </summary>
    private Simulation.TeamBaseStatsView teamStatsView;
    private EventRegistry statsCallbackRegistry;
    private PlayerTeamService teamIdRegistry;
    private StatsRegistry contextInjector;
}
/// <summary>
/// Mutable holder for a single bool that is set at construction; the field stays writable
/// afterwards.
/// </summary>
sealed class ToggleFlag
{
    internal ToggleFlag(bool bonus)
    {
        this.Value = bonus;
    }

    internal bool Value;
}
sealed class LobbyEventListener : PhotonEventRouter<LobbyServiceLayer.Photon.LobbyEventCode>
{
    public LobbyEventListener(ServiceLayerRequestErrorHandler errorHandler) : base(errorHandler)
    {
        // Registers with the session's event dispatcher as soon as the listener exists, so lobby
        // events reach it with no further setup call.
        NetworkSession.GetInstance().GetEventDispatcher().RegisterEventBroadcastListener(this);
    }
}
/// <summary>
/// Social request that sends operation code 12 with an empty parameter set and clears a cached
/// social value when the response arrives.
/// </summary>
sealed class PhotonOperationRequest : SocialRequestBase, IServiceRequest, IAnswerOnComplete, ISocialServiceRequest
{
    public PhotonOperationRequest() : base(ObfuscatedStrings.GetString(1517074033), ObfuscatedStrings.GetString(1517148254), 0)
    {
    }

    protected override byte GetOperationCode()
    {
        return 12;
    }

    protected override void HandleResponse(OperationResponse response)
    {
        // The cache is cleared before the base handler runs, so any completion logic in the base
        // class sees the cleared value.
        SocialCache.namedPosition = null;
        base.HandleResponse(response);
    }

    protected override OperationRequest BuildOperationRequest()
    {
        // No parameters are added; the operation code alone identifies the request.
        OperationRequest request = new OperationRequest();
        return request;
    }
}
/// <summary>
/// Node type with no members of its own beyond those of its base class.
/// </summary>
sealed class EmptyOperationRequest : ComponentNode5
{
    public EmptyOperationRequest()
    {
    }
}
/// <summary>
/// Entity descriptor whose entities build exactly one CubeNode from the implementors passed in.
/// </summary>
sealed class NodeEntityDescriptor3 : EntityDescriptor
{
    public NodeEntityDescriptor3(object[] implementors) : base(nodesToBuild, implementors)
    {
    }

    /// <summary>
    /// Builds the builder array once per type; every instance passes the same shared static array
    /// to the base constructor.
    /// </summary>
    static NodeEntityDescriptor3()
    {
        var nodeBuilders_Local = new INodeBuilder[1];
        nodeBuilders_Local[0] = new NodeBuilder<CubeNode>();
        nodesToBuild = nodeBuilders_Local;
    }

    private static readonly INodeBuilder[] nodesToBuild;
}
/// <summary>
/// Plays and stops particle effects on a mech leg's effect slots, indexed by the effect type's
/// integer value.
/// </summary>
sealed class MechLegEffectsController
{
    public void PlayStepEffect(CubeMechLeg mechLeg, Vector3 footPosition)
    {
        this.PlayLocalEffect(mechLeg, this.groundOffset, MechLegEffects.EffectType.Step);
        // Starting a step effect also clears the leg's crouch flag, so callers need not reset it
        // separately.
        mechLeg.legGraphics.isCrouching = false;
    }

    public void PlayLandEffect(CubeMechLeg mechLeg, Vector3 footPosition)
    {
        // World-space effects sit two ground offsets above the foot: with the default offset of
        // 0.1 on y, a foot at y = 3 gives an effect at y = 3.2.
        Vector3 groundPosition = footPosition + this.groundOffset * 2f;
        this.PlayWorldEffect(mechLeg, groundPosition, MechLegEffects.EffectType.Land);
        mechLeg.legGraphics.isJumping = false;
    }

    public void PlayIdleEffect(CubeMechLeg mechLeg, Vector3 footPosition)
    {
        this.PlayLocalEffect(mechLeg, this.groundOffset, MechLegEffects.EffectType.Idle);
    }

    public void PlayJumpEffect(CubeMechLeg mechLeg, Vector3 footPosition)
    {
        Vector3 groundPosition = footPosition + this.groundOffset * 2f;
        this.PlayWorldEffect(mechLeg, groundPosition, MechLegEffects.EffectType.Jump);
    }

    public void PlayCrashEffect(CubeMechLeg mechLeg, Vector3 footPosition)
    {
        this.PlayLocalEffect(mechLeg, Vector3.zero, MechLegEffects.EffectType.Crash);
    }

    public void SetSmokeActive(CubeMechLeg mechLeg, bool enableEffect)
    {
        MechLegEffects legEffects = mechLeg.legEffects;

        // Smoke uses slot 4; if that slot was never initialised its transform and particles are
        // not touched.
        if (!legEffects.IsInitializedEffect[4])
        {
            return;
        }

        Transform transform = legEffects.EffectsTransforms[4];
        GameObject gameObject = transform.gameObject;

        // When the leg is off screen and the smoke is active, the smoke is switched off regardless
        // of enableEffect.
        if (mechLeg.isOffScreen && gameObject.activeInHierarchy)
        {
            gameObject.SetActive(false);
        }
        else if (gameObject.activeInHierarchy != enableEffect)
        {
            // SetActive is only called when the state actually changes, which skips redundant
            // activation calls each frame.
            gameObject.SetActive(enableEffect);
        }
    }

    public void PlayExhaustEffect(CubeMechLeg mechLeg, Vector3 footPosition)
    {
        MechLegEffects legEffects = mechLeg.legEffects;
        CubeLeg.LegGraphics legGraphics = mechLeg.legGraphics;

        // isFootPrintEffectNeeded acts as a one-shot latch: the exhaust particles restart on the
        // first call only, and later calls leave them running until StopExhaustEffect rearms the
        // latch.
        if (legEffects.isFootPrintEffectNeeded)
        {
            this.PlayLocalEffect(mechLeg, this.groundOffset, MechLegEffects.EffectType.Exhaust);
        }

        legEffects.isFootPrintEffectNeeded = false;

        if (!legGraphics.isVisible)
        {
            legGraphics.isVisible = true;
        }
    }

    public void StopExhaustEffect(CubeMechLeg mechLeg)
    {
        this.StopEffect(mechLeg, MechLegEffects.EffectType.Exhaust);
        // Rearms the latch and hides the leg graphics, undoing what PlayExhaustEffect set.
        mechLeg.legEffects.isFootPrintEffectNeeded = true;
        mechLeg.legGraphics.isVisible = false;
    }

    /// <summary>
    /// Local effects stay parented to the leg and are placed relative to it; off-screen legs skip
    /// both placement and restart.
    /// </summary>
    private void PlayLocalEffect(CubeMechLeg mechLeg, Vector3 offset, MechLegEffects.EffectType effectType)
    {
        if (mechLeg.isOffScreen)
        {
            return;
        }

        MechLegEffects legEffects = mechLeg.legEffects;
        // Resets the slot to the given offset each time, so a slot moved earlier is put back
        // before playing.
        legEffects.EffectsTransforms[(int)effectType].localPosition = Vector3.zero + offset;
        this.RestartParticles(effectType, legEffects);
    }

    private void PlayWorldEffect(CubeMechLeg mechLeg, Vector3 footPosition, MechLegEffects.EffectType effectType)
    {
        if (mechLeg.isOffScreen)
        {
            return;
        }

        MechLegEffects legEffects = mechLeg.legEffects;
        // Detaching from the parent lets the effect stay where it landed while the leg moves on;
        // the slot is not reparented here.
        legEffects.EffectsTransforms[(int)effectType].parent = null;
        legEffects.EffectsTransforms[(int)effectType].position = footPosition;
        // The effect's up axis is the foot normal and its forward is perpendicular to both that
        // normal and the leg's right vector, so it lies flat on sloped ground.
        Vector3 normalDirection = Vector3.Cross(mechLeg.legData.footNormalDirection, mechLeg.T.right);
        legEffects.EffectsTransforms[(int)effectType].rotation = Quaternion.LookRotation(normalDirection, mechLeg.legData.footNormalDirection);
        this.RestartParticles(effectType, legEffects);
    }

    /// <summary>
    /// Restarts every particle system in a slot from a fresh state; null entries in the slot array
    /// are skipped.
    /// </summary>
    private void RestartParticles(MechLegEffects.EffectType effectType, MechLegEffects legEffects)
    {
        for (int i = 0; i < legEffects.ParticleSystems[(int)effectType].Length; i++)
        {
            ParticleSystem particleSystem = legEffects.ParticleSystems[(int)effectType][i];

            if (!(particleSystem == null))
            {
                // Systems still alive are stopped and cleared first so leftover particles from the
                // previous play vanish instead of overlapping the new burst.
                if (particleSystem.IsAlive(true))
                {
                    particleSystem.Stop(true);
                    particleSystem.Clear(true);
                }

                // A tiny simulate call with restart set resets the system's time before Play, so
                // each trigger starts from the beginning.
                particleSystem.Simulate(0.0001f, true, true);
                particleSystem.Play(true);
            }
        }
    }

    /// <summary>
    /// Stops and clears every non-null system in the slot and moves the slot back to its parent's
    /// origin.
    /// </summary>
    private void StopEffect(CubeMechLeg mechLeg, MechLegEffects.EffectType activeState)
    {
        MechLegEffects legEffects = mechLeg.legEffects;
        ParticleSystem particleSystem = null;
        legEffects.EffectsTransforms[(int)activeState].localPosition = Vector3.zero;

        for (int i = 0; i < legEffects.ParticleSystems[(int)activeState].Length; i++)
        {
            particleSystem = legEffects.ParticleSystems[(int)activeState][i];

            if (!(particleSystem == null))
            {
                particleSystem.Stop(true);
                particleSystem.Clear(true);
            }
        }
    }

    public MechLegEffectsController()
    {
        // 0.1 units above the leg origin; local effects use it once and world effects use it
        // twice.
        this.groundOffset = new Vector3(0f, 0.1f, 0f);
    }

    private Vector3 groundOffset;
}
/// <summary>
/// Multicast event for a name and an integer vehicle type, with locked subscription changes.
/// </summary>
sealed class MessageBus
{
    /// <summary>
    /// Starting with an empty delegate means Publish never invokes null, even with no subscribers.
    /// </summary>
    private System.Action<string, int> subscribers = delegate(string _, int __)
    {
    };

    /// <summary>
    /// Synchronized locks on the instance, so concurrent Subscribe and Unsubscribe calls cannot
    /// lose each other's combine or remove.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public void Subscribe(System.Action<string, int> subscriber)
    {
        this.subscribers += subscriber;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public void Unsubscribe(System.Action<string, int> subscriber)
    {
        this.subscribers -= subscriber;
    }

    public void Publish(string attackerName, int attackerVehicleType)
    {
        // Publish takes no lock; because delegates are immutable, a subscribe or unsubscribe made
        // during an invocation does not change the list being invoked.
        this.subscribers(attackerName, attackerVehicleType);
    }
}
/// <summary>
/// On injection, registers the friend list view type and its button click handler type under a
/// fixed key with the GUI component factory.
/// </summary>
sealed class FriendListRegistrar : IInjectionListener
{
    public static string friendListViewKey = ObfuscatedStrings.GetString(1517036356);

    private GuiComponentFactory viewRegistry;

    void IInjectionListener.OnDependenciesInjected()
    {
        // The key is a static field, so other code can read the same key to look up the view
        // registered here.
        this.ViewRegistry.RegisterObjectInjectionCallback(FriendListRegistrar.friendListViewKey, typeof(Robocraft.GUI.FriendListComponentView), typeof(ListButtonClickHandler));
    }

    [Inject]
    internal GuiComponentFactory ViewRegistry
    {
        get
        {
            return this.viewRegistry;
        }
        private set
        {
            this.viewRegistry = value;
        }
    }
}
/// <summary>
/// Teleports a machine toward where the camera points, ending at a spot that is clear of colliders,
/// below the ceiling and at least 6 units away.
/// </summary>
sealed class TeleportEngine : IWaitForFrameworkInitialization, IEngine, INodesEngine, IQueryableNodeEngine, INodeEngine<INode>
{
    void IWaitForFrameworkInitialization.OnFrameworkInitialized()
    {
        // Width and height are halved in integer arithmetic before the float conversion, so a
        // 1921-pixel-wide screen gives x = 960.
        this.screenCenter = new Vector3((float)(Screen.width / 2), (float)(Screen.height / 2), 1f);
        this.mainCamera = Camera.main;
        // Caches the hover blade manager from each spawned machine so the teleport destination can
        // be raised by the blade offset.
        this.ViewService.AddOnSpawnedWithRigidbody(new System.Action<GameObject, TargetPlacement, bool>(this.OnBladeSpawned));
    }

    Type[] INodesEngine.AcceptedNodes()
    {
        return new Type[]
        {
            typeof(WeaponNode6)
        };
    }

    void INodeEngine<INode>.Add(INode __node)
    {
        if (__node is WeaponNode6)
        {
            WeaponNode6 aimNode = __node as WeaponNode6;
            // Each aim node's activate event calls OnTeleportActivated with its entity id; Remove
            // detaches the same method so removed nodes stop triggering.
            aimNode.Input.activate.subscribers += new System.Action<ActivationEvent, int>(this.OnTeleportActivated);
        }
    }

    void INodeEngine<INode>.Remove(INode __node)
    {
        if (__node is WeaponNode6)
        {
            WeaponNode6 aimNode = __node as WeaponNode6;
            aimNode.Input.activate.subscribers -= new System.Action<ActivationEvent, int>(this.OnTeleportActivated);
        }
    }

    [Inject]
    internal IEventDispatcher TeleportService
    {
        get
        {
            return this.teleportService;
        }
        set
        {
            this.teleportService = value;
        }
    }

    [Inject]
    internal PlayerSpawner2 ViewService
    {
        private get
        {
            return this.viewService;
        }
        set
        {
            this.viewService = value;
        }
    }

    [Inject]
    internal PlayerTargetTracker EffectsService
    {
        private get
        {
            return this.effectsService;
        }
        set
        {
            this.effectsService = value;
        }
    }

    [Inject]
    internal MechInputManager InputService
    {
        private get
        {
            return this.inputService;
        }
        set
        {
            this.inputService = value;
        }
    }

    [Inject]
    internal SlopeProjector ConfigService
    {
        private get
        {
            return this.configService;
        }
        set
        {
            this.configService = value;
        }
    }

    private IEngineNodeDB GetNodesDB()
    {
        return this.nodesDatabase;
    }

    public IEngineNodeDB nodesDB
    {
        set
        {
            this.nodesDatabase = value;
        }
    }

    /// <summary>
    /// Only machines with a CubeHoverBlade child update the manager; a spawn without one leaves the
    /// previous manager in place.
    /// </summary>
    private void OnBladeSpawned(GameObject bladeGameObject, TargetPlacement placement, bool success)
    {
        CubeHoverBlade component = bladeGameObject.GetComponentInChildren<CubeHoverBlade>();

        if (component != null)
        {
            this.hoverBladeManager = component.manager;
        }
    }

    /// <summary>
    /// Computes the destination, clamps it to the ceiling, backs it out of overlaps, rejects short
    /// hops, and finally publishes the teleport locally and over the network.
    /// </summary>
    private void OnTeleportActivated(ActivationEvent activationEvent, int entityID)
    {
        WeaponNode6 aimNode;

        // The event can name an entity that is no longer in the database; then nothing happens.
        if (!this.GetNodesDB().QueryNode<WeaponNode6>(entityID, out aimNode))
        {
            return;
        }

        Ray ray = this.mainCamera.ScreenPointToRay(this.screenCenter);
        Vector3 extents = aimNode.extentsNode.machineSize;
        int machineID = aimNode.ownerNode.machineId;
        float radius;

        // The collision radius is half the largest machine extent, cached per machine id. Extents
        // (4, 2, 6) give max 6, so radius 3; later teleports for that id reuse 3 without
        // recomputing.
        if (!this.radiusCache.TryGetValue(machineID, out radius))
        {
            radius = extents.x;

            if (extents.z > radius)
            {
                radius = extents.z;
            }

            if (extents.y > radius)
            {
                radius = extents.y;
            }

            radius /= 2f;
            this.radiusCache.Add(machineID, radius);
        }

        Rigidbody teleportRigidbody = aimNode.gameObjectNode.GetRigidbody();
        Vector3 surfaceNormal = Vector3.up;
        Quaternion rotation = teleportRigidbody.rotation;
        Vector3 position;
        Vector3 checkPosition;
        RaycastHit aimHit;
        RaycastHit groundHit;
        bool hitSurface;
        bool hitGround;
        this.FindDestination(aimNode, ray, extents, radius, teleportRigidbody, out position, out checkPosition, ref surfaceNormal, ref rotation, out aimHit, out groundHit, out hitSurface, out hitGround);
        float ceilingHeight = this.ConfigService.GetCeilingHeight();
        float distance = Vector3.Distance(teleportRigidbody.position, position);
        float height;
        VehicleNode vehicleNode;

        // Without a vehicle node the raw y is compared with the ceiling; otherwise y is scaled by
        // the camera's average ceiling height modifier first.
        if (!this.GetNodesDB().QueryNode<VehicleNode>(machineID, out vehicleNode))
        {
            height = position.y;
        }
        else
        {
            height = position.y * vehicleNode.Camera.avgCeilingHeightModifier;
        }

        // The excess is subtracted from the raw y. With modifier 1, ceiling 15 and y = 20, y
        // becomes 15 and the distance is recomputed from the new point.
        if (height > ceilingHeight)
        {
            float excess = height - ceilingHeight;
            position.y -= excess;
            distance = Vector3.Distance(teleportRigidbody.position, position);
        }

        Vector3 offset = position - teleportRigidbody.position;
        Vector3 direction = offset.normalized;
        // direction starts as the unit vector from the machine to the destination;
        // MoveOutOfCollision may replace it and steps the point back along it.
        this.MoveOutOfCollision(radius, teleportRigidbody, ref position, ref checkPosition, aimHit, groundHit, hitSurface, hitGround, ref direction, ref distance);

        // Hops of 6 units or less are dropped without moving the machine; the no-ground flag is
        // still cleared so it does not carry into the next attempt.
        if (distance <= 6f)
        {
            this.noGroundFound = false;
            return;
        }

        teleportRigidbody.rotation = rotation;

        // The offset is applied along the surface normal, or straight up when no surface was hit,
        // so a hovering machine arrives at its hover height.
        if (this.hoverBladeManager != null)
        {
            position += surfaceNormal * this.hoverBladeManager.GetBladeOffset(null);
        }

        // noGroundFound is set by PlaceAtMaxRange when nothing lies below the aimed point; this
        // teleport then also notifies the target tracker and resets input before clearing the
        // flag.
        if (this.noGroundFound)
        {
            this.EffectsService.NotifyPlayerTarget();
            this.InputService.ResetPlayerInput();
            this.noGroundFound = false;
        }

        // Destination and distance are written before teleportStarted is dispatched, so listeners
        // read the final values.
        aimNode.teleportNode.destination = position;
        aimNode.teleportNode.distance = distance;
        aimNode.teleportNode.teleportActivated = true;
        aimNode.teleportNode.teleportStarted.Dispatch(ref entityID);
        // A single packet instance is refilled and reused for every broadcast.
        this.effectPacket.SetState(true, aimNode.ownerNode.ownerId, entityID);
        this.TeleportService.SendEvent(NetworkEvent.BroadcastActivateTeleportEffect, this.effectPacket);
        aimNode.confirmationNode.activationConfirmed.Dispatch(ref entityID);
    }

    /// <summary>
    /// Steps the destination back toward the machine by 2.5 radius per step until the sphere at
    /// checkPosition no longer overlaps armour or chassis colliders, or the remaining distance
    /// reaches zero or below.
    /// </summary>
    private void MoveOutOfCollision(float radius, Rigidbody teleportRigidbody, ref Vector3 position, ref Vector3 checkPosition, RaycastHit aimHit, RaycastHit groundHit, bool hitSurface, bool hitGround, ref Vector3 direction, ref float distance)
    {
        Collider[] colliders;
        int overlapCount = PhysicsQueries.OverlapSphere(ref checkPosition, radius, LayerMasks.ArmorConnectorMask | LayerMasks.VehicleChassisMask, out colliders);

        // No overlap at the first check leaves position, direction and distance exactly as passed
        // in.
        if (overlapCount <= 0)
        {
            return;
        }

        // The retreat direction is measured from a point 2.5 radius off the machine along the
        // ground normal, the aimed surface normal, or world up, so the retreat also leans away
        // from that surface.
        if (hitSurface)
        {
            if (hitGround)
            {
                Vector3 awayFromGround = position - (teleportRigidbody.position + groundHit.normal * radius * 2.5f);
                direction = awayFromGround.normalized;
            }
            else
            {
                Vector3 awayFromSurface = position - (teleportRigidbody.position + aimHit.normal * radius * 2.5f);
                direction = awayFromSurface.normalized;
            }
        }
        else if (this.hasGroundBelow)
        {
            Vector3 awayFromAbove = position - (teleportRigidbody.position + Vector3.up * radius * 2.5f);
            direction = awayFromAbove.normalized;
        }

        // With radius 2 each step moves back 5 units and subtracts 5 from distance; a 23-unit hop
        // that overlaps twice ends at 13, and the caller then checks it against the 6-unit
        // minimum.
        while (overlapCount > 0 && distance > 0f)
        {
            position = position - direction * radius * 2.5f;
            distance = distance - radius * 2.5f;
            checkPosition = position;
            overlapCount = PhysicsQueries.OverlapSphere(ref checkPosition, radius, LayerMasks.ArmorConnectorMask | LayerMasks.VehicleChassisMask, out colliders);
        }
    }

    /// <summary>
    /// Chooses between landing on the surface the camera ray hits within the weapon's maximum range
    /// and the point at maximum range along the ray.
    /// </summary>
    private void FindDestination(WeaponNode6 aimNode, Ray ray, Vector3 extents, float radius, Rigidbody teleportRigidbody, out Vector3 position, out Vector3 checkPosition, ref Vector3 surfaceNormal, ref Quaternion rotation, out RaycastHit aimHit, out RaycastHit groundHit, out bool hitSurface, out bool hitGround)
    {
        aimHit = default(RaycastHit);
        groundHit = default(RaycastHit);
        float maxRange = aimNode.rangeNode.GetMaxRange();
        // Trigger colliders count as hits here; the ground and max-range probes elsewhere use the
        // block armour mask instead.
        hitSurface = Physics.Raycast(ray, out aimHit, maxRange, LayerMasks.ArmorConnectorMask, QueryTriggerInteraction.Collide);
        hitGround = false;

        // PlaceAtMaxRange does not touch surfaceNormal or rotation, so a miss keeps the caller's
        // world up normal and current rotation.
        if (hitSurface)
        {
            this.PlaceOnSurface(aimNode, extents, radius, teleportRigidbody, out position, out checkPosition, out surfaceNormal, ref rotation, ref aimHit, out groundHit, out hitGround);
        }
        else
        {
            this.PlaceAtMaxRange(ray, radius, out position, out checkPosition, maxRange);
        }
    }

    /// <summary>
    /// Places the machine on the aimed surface, preferring the ground found by a downward probe,
    /// and picks where the overlap sphere is tested.
    /// </summary>
    private void PlaceOnSurface(WeaponNode6 aimNode, Vector3 extents, float radius, Rigidbody teleportRigidbody, out Vector3 position, out Vector3 checkPosition, out Vector3 surfaceNormal, ref Quaternion rotation, ref RaycastHit aimHit, out RaycastHit groundHit, out bool hitGround)
    {
        position = aimHit.point;
        surfaceNormal = aimHit.normal;
        // The ground probe starts one machine height above the hit and reaches 16 units down, so
        // it can land on a floor below a wall hit.
        Vector3 rayStart = position + Vector3.up * extents.y;
        Vector3 centerOfMass = teleportRigidbody.centerOfMass;
        // This turns centerOfMass into a vector whose y is 0.2 below the machine's bottom.
        // Example: machine centre y = 1 and extent y = 2 give bottom 0; a centre-of-mass y of 0.8
        // gives a height of 0.8 and a final y of -0.2.
        float bottom = aimNode.extentsNode.machineCenter.y - extents.y * 0.5f;
        float centerHeight = centerOfMass.y - bottom;
        centerOfMass.y -= 0.2f + centerHeight;
        // Like the aim ray, this probe uses the query's default trigger handling since no trigger
        // mode is passed.
        hitGround = Physics.Raycast(rayStart, Vector3.down, out groundHit, 16f, LayerMasks.BlockArmorMask);

        // A surface facing more than 90 degrees from up is treated as an overhang, and any ground
        // hit under it is ignored.
        if (Vector3.Angle(Vector3.up, aimHit.normal) > 90f)
        {
            hitGround = false;
        }

        // Subtracting the rotated offset puts the rigidbody origin so that, for an upright
        // machine, its bottom sits 0.2 above the hit point.
        position = position - rotation * centerOfMass;

        if (hitGround)
        {
            // The machine's current rotation is tilted by the rotation that takes world up to the
            // ground normal, so it lands aligned with the slope.
            Quaternion slopeRotation = Quaternion.FromToRotation(Vector3.up, groundHit.normal);
            rotation = slopeRotation * teleportRigidbody.rotation;
            position = groundHit.point;
            surfaceNormal = groundHit.normal;
            position = position - rotation * centerOfMass;

            // Ground more than 30 degrees from the machine's current up pushes the destination 2.5
            // radius off the surface and tests overlap at the contact point; gentler ground tests
            // a sphere 1.1 radius above the contact.
            if (Vector3.Angle(teleportRigidbody.transform.up, groundHit.normal) > 30f)
            {
                position = position + groundHit.normal * radius * 2.5f;
                checkPosition = groundHit.point;
            }
            else
            {
                checkPosition = groundHit.point + groundHit.normal * radius * 1.1f;
            }
        }
        else if (Vector3.Angle(teleportRigidbody.transform.up, aimHit.normal) > 30f)
        {
            // Same 30-degree rule as for ground, using the aimed surface normal, for hits with no
            // usable ground below.
            position = position + aimHit.normal * radius * 2.5f;
            checkPosition = aimHit.point;
        }
        else
        {
            checkPosition = aimHit.point + aimHit.normal * radius * 1.1f;
        }
    }

    /// <summary>
    /// Puts the destination at the end of the ray and probes downward only as far as one radius to
    /// decide whether ground is near.
    /// </summary>
    private void PlaceAtMaxRange(Ray ray, float radius, out Vector3 position, out Vector3 checkPosition, float maxRange)
    {
        position = ray.origin + ray.direction * maxRange;

        // With ground within a radius, the overlap test is raised 2.5 radius so the floor itself
        // does not count as a collision.
        if (Physics.Raycast(position, Vector3.down, radius, LayerMasks.BlockArmorMask))
        {
            checkPosition = position + Vector3.up * radius * 2.5f;
            this.hasGroundBelow = true;
        }
        else
        {
            // No ground within a radius sets both flags; noGroundFound stays set until
            // OnTeleportActivated clears it.
            checkPosition = position;
            this.hasGroundBelow = false;
            this.noGroundFound = true;
        }
    }

    private ReadyStatePacket effectPacket = new ReadyStatePacket();
    /// <summary>
    /// Keyed by machine id; values are half the largest extent.
    /// </summary>
    private Dictionary<int, float> radiusCache = new Dictionary<int, float>();
    private Vector3 screenCenter;
    private Camera mainCamera;
    /// <summary>
    /// Written only by PlaceAtMaxRange and read by MoveOutOfCollision in the same activation.
    /// </summary>
    private bool hasGroundBelow;
    private BotTeleportAway hoverBladeManager;
    private bool noGroundFound;
    private IEventDispatcher teleportService;
    private PlayerSpawner2 viewService;
    private PlayerTargetTracker effectsService;
    private MechInputManager inputService;
    private SlopeProjector configService;
    private IEngineNodeDB nodesDatabase;
}
/// <summary>
/// Tracks how much damage each shooter deals to each AI bot and, when a hit on a bot is locked,
/// asks the server for assist bonuses for the shooters whose share passed 10 percent.
/// </summary>
sealed class AssistBonusEngine : IWaitForFrameworkDestruction, IEngine, INodesEngine, IInjectionListener, INodeEngine<INode>
{
    void IInjectionListener.OnDependenciesInjected()
    {
        // Both subscriptions are made at injection time and removed again in OnFrameworkDestroyed.
        this.MessageService.AddOnShotFired(new System.Action<WeaponTargetState>(this.OnShotFired));
        this.AssistService.AddMaxHealthListener(new System.Action<int, int>(this.OnTotalDamageChanged));
    }

    void IWaitForFrameworkDestruction.OnFrameworkDestroyed()
    {
        this.MessageService.RemoveOnShotFired(new System.Action<WeaponTargetState>(this.OnShotFired));
        this.AssistService.RemoveMaxHealthListener(new System.Action<int, int>(this.OnTotalDamageChanged));
    }

    Type[] INodesEngine.AcceptedNodes()
    {
        return new Type[]
        {
            typeof(AIAgentDataComponentsNode),
            typeof(PlayerTargetNode)
        };
    }

    void INodeEngine<INode>.Add(INode __node)
    {
        if (__node is AIAgentDataComponentsNode)
        {
            AIAgentDataComponentsNode dcn = __node as AIAgentDataComponentsNode;

            // A total health value reported before the bot's node existed is parked in
            // pendingTotalHealth and moved onto the component here, then discarded.
            if (this.pendingTotalHealth.ContainsKey(dcn.aiBotIdData.playerId))
            {
                dcn.assistBonusComponent.myTotalHealth = this.pendingTotalHealth[dcn.aiBotIdData.playerId];
                this.pendingTotalHealth.Remove(dcn.aiBotIdData.playerId);
            }

            this.assistComponents.Add(dcn.aiBotIdData.playerId, dcn.assistBonusComponent);
        }
        else if (__node is PlayerTargetNode)
        {
            // The local player's id is used to ignore events about the local player in both
            // handlers.
            this.localPlayerId = (__node as PlayerTargetNode).playerTargetGameObjectComponent.playerId;
        }
    }

    void INodeEngine<INode>.Remove(INode __node)
    {
        if (__node is AIAgentDataComponentsNode)
        {
            AIAgentDataComponentsNode dcn = __node as AIAgentDataComponentsNode;
            this.assistComponents.Remove(dcn.aiBotIdData.playerId);
        }
    }

    [Inject]
    public MachineEventRelay MessageService
    {
        private get
        {
            return this.messageService;
        }
        set
        {
            this.messageService = value;
        }
    }

    [Inject]
    public TargetHealthTracker AssistService
    {
        private get
        {
            return this.assistService;
        }
        set
        {
            this.assistService = value;
        }
    }

    [Inject]
    public IEventDispatcher NetworkService
    {
        private get
        {
            return this.networkService;
        }
        set
        {
            this.networkService = value;
        }
    }

    /// <summary>
    /// Stores the reported value as the bot's total health, the denominator for the assist share.
    /// </summary>
    private void OnTotalDamageChanged(int attackedAIBotPlayerId, int attackedAIBotCurrentTotalDamage)
    {
        // Events for the local player's id are dropped and never buffered.
        if (attackedAIBotPlayerId == this.localPlayerId)
        {
            return;
        }

        if (this.assistComponents.ContainsKey(attackedAIBotPlayerId))
        {
            this.assistComponents[attackedAIBotPlayerId].myTotalHealth = attackedAIBotCurrentTotalDamage;
            return;
        }

        // Reached when the bot has no registered component yet; Add applies the value later.
        this.pendingTotalHealth.Add(attackedAIBotPlayerId, attackedAIBotCurrentTotalDamage);
    }

    /// <summary>
    /// secondaryIndex is the bot that was hit and primaryIndex the player credited with the damage.
    /// </summary>
    private void OnShotFired(WeaponTargetState networkEvent)
    {
        if (networkEvent.secondaryIndex == this.localPlayerId || !this.assistComponents.ContainsKey(networkEvent.secondaryIndex))
        {
            return;
        }

        // Both hit lists are credited to the same player, so primary and secondary damage add to
        // one running total.
        this.AccumulateDamage(networkEvent.primaryIndex, networkEvent.primaryHits, this.assistComponents[networkEvent.secondaryIndex].cachedData);
        this.AccumulateDamage(networkEvent.primaryIndex, networkEvent.secondaryHits, this.assistComponents[networkEvent.secondaryIndex].cachedData);

        // On a locked hit the credited player is removed before the request, so only the other
        // contributors are sent, and the bot's totals are cleared afterwards.
        if (networkEvent.isLocked)
        {
            this.assistComponents[networkEvent.secondaryIndex].cachedData.Remove(networkEvent.primaryIndex);
            this.RequestAssistBonus(this.assistComponents[networkEvent.secondaryIndex]);
            this.assistComponents[networkEvent.secondaryIndex].cachedData.Clear();
        }
    }

    /// <summary>
    /// Adds the sum of damageTaken over all blocks to the player's running total, creating the
    /// entry at zero first; an empty list still creates a zero entry.
    /// </summary>
    private void AccumulateDamage(int playerId, FasterList<Block> damages, Dictionary<int, int> cachedData)
    {
        int num = 0;

        for (int i = 0; i < damages.Count; i++)
        {
            num += damages[i].damageTaken;
        }

        if (!cachedData.ContainsKey(playerId))
        {
            cachedData[playerId] = 0;
        }

        cachedData[playerId] = cachedData[playerId] + num;
    }

    /// <summary>
    /// Selects the players whose accumulated damage exceeds 10 percent of the bot's total health.
    /// With total health 1000, 150 damage (0.15) qualifies; exactly 100 (0.1) does not.
    /// </summary>
    private void RequestAssistBonus(IAssistBonusComponent assistBonusComponent)
    {
        List<int> list = new List<int>();
        Dictionary<int, int>.Enumerator enumerator = assistBonusComponent.cachedData.GetEnumerator();

        try
        {
            while (enumerator.MoveNext())
            {
                KeyValuePair<int, int> current = enumerator.Current;

                // Both operands are converted to float before dividing, so integer truncation
                // cannot drop a share to zero.
                if ((float)current.Value / (float)assistBonusComponent.myTotalHealth > 0.1f)
                {
                    list.Add(current.Key);
                }
            }
        }
        finally
        {
            enumerator.Dispose();
        }

        // No request is sent when no player qualifies.
        if (list.Count > 0)
        {
            this.NetworkService.SendEvent(NetworkEvent.AssistBonusRequest, new IntListPayload(list));
        }
    }

    /// <summary>
    /// Keyed by the bot's player id; entries are added and removed as AI agent nodes come and go.
    /// </summary>
    private Dictionary<int, IAssistBonusComponent> assistComponents = new Dictionary<int, IAssistBonusComponent>(0);
    private int localPlayerId;
    /// <summary>
    /// Holds health totals for bots whose component has not been added yet.
    /// </summary>
    private Dictionary<int, int> pendingTotalHealth = new Dictionary<int, int>(0);
    private MachineEventRelay messageService;
    private TargetHealthTracker assistService;
    private IEventDispatcher networkService;
}
/// <summary>
/// Read-only room settings whose values can only be set by the constructors, through private
/// setters.
/// </summary>
sealed class LobbyRoomOptions
{
    private string name;
    private bool isPrivate;
    private GameModeType gameMode;
    private bool isReady;

    public string GetName()
    {
        return this.name;
    }

    private void SetName(string value)
    {
        this.name = value;
    }

    public bool GetIsPrivate()
    {
        return this.isPrivate;
    }

    private void SetIsPrivate(bool value)
    {
        this.isPrivate = value;
    }

    public GameModeType GetGameMode()
    {
        return this.gameMode;
    }

    private void SetGameMode(GameModeType value)
    {
        this.gameMode = value;
    }

    public bool GetIsReady()
    {
        return this.isReady;
    }

    private void SetIsReady(bool value)
    {
        this.isReady = value;
    }

    /// <summary>
    /// Sets the name and clears the ready flag; the privacy flag and game mode keep their default
    /// values.
    /// </summary>
    public LobbyRoomOptions(string robotId, bool reload)
    {
        this.SetName(robotId);
        this.SetIsReady(false);
    }

    /// <summary>
    /// Stores the reload argument as the privacy flag; the ready flag keeps its default of false.
    /// </summary>
    public LobbyRoomOptions(string robotId, bool reload, GameModeType gameMode)
    {
        this.SetName(robotId);
        this.SetIsPrivate(reload);
        this.SetGameMode(gameMode);
    }
}
sealed partial class PromoCodeItemsAwardedPresenter : IWaitForFrameworkDestruction, IWaitForFrameworkInitialization, Svelto.ES.Legacy.IComponent, IGuiScreenView
{
    public PromoCodeItemsAwardedScreen screen;
    /// <summary>
    /// Ordered animation steps; it is filled by BuildAwardEntries and emptied once the last step
    /// finishes.
    /// </summary>
    private List<PromoCodeItemsAwardedPresenter.CubeAwardEntry> awardEntries = new List<PromoCodeItemsAwardedPresenter.CubeAwardEntry>();
    /// <summary>
    /// Position of the step now playing; Show resets it to zero.
    /// </summary>
    private int currentIndex;
    private GameSessionState screenService;
    private ConfigProvider cubeService;
    private LootCubeCollection lootService;

    void IWaitForFrameworkInitialization.OnFrameworkInitialized()
    {
    }

    void IWaitForFrameworkDestruction.OnFrameworkDestroyed()
    {
        this.screen = null;
    }

    [Inject]
    internal GameSessionState ScreenService
    {
        private get
        {
            return this.screenService;
        }
        set
        {
            this.screenService = value;
        }
    }

    [Inject]
    internal ConfigProvider CubeService
    {
        private get
        {
            return this.cubeService;
        }
        set
        {
            this.cubeService = value;
        }
    }

    [Inject]
    internal LootCubeCollection LootService
    {
        private get
        {
            return this.lootService;
        }
        set
        {
            this.lootService = value;
        }
    }

    public GuiScreens GetScreenType()
    {
        return GuiScreens.PromoCodeItemsAwardedScreen;
    }

    public TopBarStyle GetTopBarStyle()
    {
        return TopBarStyle.OffScreen;
    }

    public ShortCutMode GetShortCutMode()
    {
        return ShortCutMode.OnlyEsc;
    }

    public bool IsModal()
    {
        return true;
    }

    public bool IsPersistent()
    {
        return false;
    }

    public void SetDisplayFlag(bool value)
    {
    }

    public bool WantsBackground()
    {
        return false;
    }

    public ScreenLayer GetLayer()
    {
        return ScreenLayer.Normal;
    }

    /// <summary>
    /// The screen counts as ready once SetScreen has supplied it; OnFrameworkDestroyed clears it
    /// again.
    /// </summary>
    public bool IsScreenReady()
    {
        return this.screen != null;
    }

    public void SetScreen(PromoCodeItemsAwardedScreen screen)
    {
        this.screen = screen;
    }

    /// <summary>
    /// Entries must be built before the screen is shown, because Show starts playback at index
    /// zero.
    /// </summary>
    public void ShowAwards(Dictionary<string, object> cubeIDs)
    {
        this.BuildAwardEntries(cubeIDs);
        this.ScreenService.ShowScreen(GuiScreens.PromoCodeItemsAwardedScreen);
    }

    /// <summary>
    /// Produces a screen appear step followed by, for each cube, an appear step and, for all but
    /// the last cube, a disappear step. Three cubes give six steps: screen, A in, A out, B in, B
    /// out, C in.
    /// </summary>
    private void BuildAwardEntries(Dictionary<string, object> cubeIDs)
    {
        PromoCodeItemsAwardedPresenter.CubeAwardEntry item = new PromoCodeItemsAwardedPresenter.CubeAwardEntry();
        // The screen appear step always comes first, so an empty dictionary still yields one step
        // before the collect button.
        item.kind = PromoCodeItemsAwardedPresenter.CubeAwardEntryKind.ScreenAppear;
        this.awardEntries.Add(item);
        int num = 0;
        Dictionary<string, object>.Enumerator enumerator = cubeIDs.GetEnumerator();

        try
        {
            while (enumerator.MoveNext())
            {
                KeyValuePair<string, object> current = enumerator.Current;
                uint num2 = 0u;
                try
                {
                    // Keys are parsed as hexadecimal cube type ids; a key that does not parse
                    // shows the error dialogs and continues with id 0.
                    num2 = uint.Parse(current.Key, System.Globalization.NumberStyles.AllowHexSpecifier);
                }
                catch (Exception)
                {
                    ErrorReporter.ShowError(StringTableBase<StringTable>.Instance.GetString(ObfuscatedStrings.GetString(1517042786)), StringTableBase<StringTable>.Instance.GetString(ObfuscatedStrings.GetString(1517042739)), null, null);
                    ErrorReporter2.ShowError(new ErrorDialogData(StringTableBase<StringTable>.Instance.GetString(ObfuscatedStrings.GetString(1517042786)), StringTableBase<StringTable>.Instance.GetString(ObfuscatedStrings.GetString(1517042739))), null, true);
                }

                CubeTypeID cubeID = new CubeTypeID(num2);
                CubeTypeData cubeData = this.CubeService.TryGetCubeTypeData(cubeID);
                Loot.CubeRarity cubeRarity;

                // Without rarity data every cube is shown as Rare.
                if (this.LootService.HasRarityData())
                {
                    cubeRarity = this.LootService.GetCubeRarity(cubeID);
                }
                else
                {
                    cubeRarity = Loot.CubeRarity.Rare;
                }

                string text;

                // The sprite name is passed through the string table only when the cube data marks
                // it as localised; otherwise the raw name is used.
                if (cubeData.cubeData.localiseSprite)
                {
                    text = StringTableBase<StringTable>.Instance.GetString(cubeData.spriteName);
                }
                else
                {
                    text = cubeData.spriteName;
                }

                string text2 = text;
                // The dictionary key is kept as the entry's playerId, and the value is converted
                // to an unsigned amount.
                item = new PromoCodeItemsAwardedPresenter.CubeAwardEntry
                {
                    kind = PromoCodeItemsAwardedPresenter.CubeAwardEntryKind.CubeAppear,
                    playerId = current.Key,
                    amount = Convert.ToUInt32(current.Value),
                    cubeData = cubeData,
                    rarity = cubeRarity,
                    spriteName = text2
                };
                this.awardEntries.Add(item);

                // The last cube gets no disappear step, so it stays on screen next to the collect
                // button.
                if (num < cubeIDs.Count - 1)
                {
                    item = new PromoCodeItemsAwardedPresenter.CubeAwardEntry
                    {
                        kind = PromoCodeItemsAwardedPresenter.CubeAwardEntryKind.CubeDisappear,
                        playerId = current.Key,
                        amount = Convert.ToUInt32(current.Value),
                        cubeData = cubeData,
                        rarity = cubeRarity,
                        spriteName = text2
                    };
                    this.awardEntries.Add(item);
                }

                num++;
            }
        }
        finally
        {
            enumerator.Dispose();
        }

        Utility.Console.Log(FastConcatUtility.FastConcat(ObfuscatedStrings.GetString(1517043709), this.currentIndex.ToString()));
    }

    /// <summary>
    /// Shows the screen and starts at the first entry; each animation's completion callback
    /// advances to the next one.
    /// </summary>
    public ScreenOpenResult Show()
    {
        this.screen.Show();
        this.currentIndex = 0;
        this.PlayCurrentEntry();
        return ScreenOpenResult.Normal;
    }

    public bool Hide()
    {
        return this.screen.Hide();
    }

    public bool IsActive()
    {
        return this.screen != null && this.screen.IsActive();
    }

    public void OnCollectPressed()
    {
        this.ScreenService.CloseCurrentScreen(true);
    }

    /// <summary>
    /// Each case passes OnEntryAnimationComplete as the callback, which chains the steps one after
    /// another.
    /// </summary>
    private void PlayCurrentEntry()
    {
        switch (this.awardEntries[this.currentIndex].kind)
        {
        case PromoCodeItemsAwardedPresenter.CubeAwardEntryKind.ScreenAppear:
            this.screen.PlayScreenAppearAnimation(new System.Action(this.OnEntryAnimationComplete));
            break;
        case PromoCodeItemsAwardedPresenter.CubeAwardEntryKind.CubeAppear:
            this.screen.PlayCubeAppearAnimation(this.awardEntries[this.currentIndex].cubeData, this.awardEntries[this.currentIndex].rarity, this.awardEntries[this.currentIndex].spriteName, this.awardEntries[this.currentIndex].amount, new System.Action(this.OnEntryAnimationComplete));
            break;
        case PromoCodeItemsAwardedPresenter.CubeAwardEntryKind.CubeDisappear:
            this.screen.PlayCubeDisappearAnimation(new System.Action(this.OnEntryAnimationComplete));
            break;
        }
    }

    /// <summary>
    /// After the last step the list is emptied and the index reset, so a later ShowAwards starts
    /// from a clean sequence.
    /// </summary>
    private void OnEntryAnimationComplete()
    {
        this.currentIndex++;

        if (this.currentIndex == this.awardEntries.Count)
        {
            this.awardEntries.Clear();
            this.currentIndex = 0;
            this.ShowCollectButton();
            return;
        }

        this.PlayCurrentEntry();
    }

    private void ShowCollectButton()
    {
        this.screen.ShowCollectButton();
    }

    /// <summary>
    /// One animation step; only CubeAppear steps use the cube data, rarity, sprite name and amount.
    /// </summary>
    private struct CubeAwardEntry
    {
        public PromoCodeItemsAwardedPresenter.CubeAwardEntryKind kind;
        public string playerId;
        public uint amount;
        public CubeTypeData cubeData;
        public Loot.CubeRarity rarity;
        public string spriteName;
    }
}
