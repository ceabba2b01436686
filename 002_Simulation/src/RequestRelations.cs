/*
 * Holds several unrelated parts of a networked game client. RequestRelations maps requested
 * service types to the classes that serve them. Three request classes pack injected values into
 * Photon OperationRequest parameter dictionaries under byte keys. Two ECS engines subscribe
 * handlers when nodes arrive, unsubscribe them on removal, and push recomputed values to services
 * or nodes. The remaining types are a retry loop that waits on an error dialog, a target tracker
 * that reports edge changes between evaluation windows, a three-byte packet, an input relay and
 * small data holders.
 */
using Svelto.ServiceLayer;
using Simulation.Hardware.Weapons;
using UnityEngine;
using System.Collections.Generic;
using System;
using System.IO;
using System.Runtime.CompilerServices;
using Svelto.Context;
using Svelto.ECS;
using Svelto.Tasks;
using Svelto.Ticker;
using Svelto.IoC;
using System.Collections;

/// <summary>
/// Each AddRelation call pairs a requested type with the class that serves it. The three-argument
/// form also names a third type, which for ConfigUploadRequest matches its
/// IServiceRequest&lt;ShotCounters&gt; and Inject(ShotCounters). Some serving classes appear under
/// more than one key: ayj serves both ccq and TargetFlagsRequest, cu and DataDownloadRequest each
/// appear twice with different third types, and Dictionary&lt;uint, uint&gt; is the third type for
/// both CommitRequest and CraftRequest.
/// </summary>
internal abstract class RequestRelations : ServiceRequestFactory
{
    /// <summary>
    /// All relations are registered in the constructor, so a subclass has the full table as soon as
    /// its base constructor returns, before any request is created from it.
    /// </summary>
    public RequestRelations()
    {
        this.AddRelation<CubeInfoRequest, CubeTypesRequest>();
        this.AddRelation<GetFlagBadgeRequirement, FetchScoreTableRequest>();
        this.AddRelation<IStatsRequest, StatsRequest>();
        this.AddRelation<ddc, PlayerPremiumRequest>();
        this.AddRelation<EntryListRequest, ItemsRequest>();
        this.AddRelation<PremiumStatusRequest, bnz>();
        this.AddRelation<IGetMapDataRequest, GetMapDataOperation>();
        this.AddRelation<IPlayerInfoRequest, PlayerInfoRequest>();
        this.AddRelation<ColorPaletteRequest, bxz>();
        this.AddRelation<IResponseHandler, FetchPlayerDataRequest, NamedCount>();
        this.AddRelation<drh, DataDownloadRequest, StratUserData>();
        this.AddRelation<RadiusRequest, bhg>();
        this.AddRelation<chu, jf>();
        this.AddRelation<AutoRegenSettingsRequest, AutoRegenHealthSettingsRequest>();
        this.AddRelation<ConfigVarGetServiceRequest, ConfigVarGetRequest>();
        this.AddRelation<IRobotRequest, PlayerRobotsRequest, RobotDataRequest>();
        this.AddRelation<IRequestCompletion, LoadGameStateRequest>();
        this.AddRelation<LoadMachineMovementRequest, MachineDataRequest, uint?>();
        this.AddRelation<cqg, SetSlotRequest, UintValueHolder>();
        this.AddRelation<aev, cop, uint>();
        this.AddRelation<dqp, cu, akg>();
        this.AddRelation<TransmitMachineChangesRequestService, cu, SubmitMachineChangesInfo>();
        this.AddRelation<SaveMachineColorsRequestService, DataDownloadRequest, SaveMachineColorsInfo>();
        this.AddRelation<IRenameSlotRequest, azb, IdNamePair>();
        this.AddRelation<IInjectableRequest, MachineInitRequest, uint>();
        this.AddRelation<VerifyConnectionRequest, BoolOperationRequest>();
        this.AddRelation<FloatServiceRequest2, FloatServiceRequest, float>();
        this.AddRelation<SetThumbnailTimerCommand, aza, SlotHandle>();
        this.AddRelation<StatsRequest2, LoadStatsRequest>();
        this.AddRelation<ICompletionTask, WeaponStatsRequest>();
        this.AddRelation<cdy, btm>();
        this.AddRelation<CubeRarityRequest, CubeRarityRequest2>();
        this.AddRelation<ccq, ayj>();
        this.AddRelation<TargetFlagsRequest, ayj>();
        this.AddRelation<GetCheckSum, GetCheckSumRequest>();
        this.AddRelation<ISaveDataHandler, SaveDataRequest, ItemFilterState>();
        this.AddRelation<bgf, aed, int>();
        this.AddRelation<ek, gk, SequenceNumber>();
        this.AddRelation<jq, ProfileUpdateRequest, TimedState>();
        this.AddRelation<UploadRobotRequest, SubmitPlayerProfileRequest, MenuEntry>();
        this.AddRelation<yb, jo>();
        this.AddRelation<ddb, dhg>();
        // ConfigUploadRequest, declared below, implements both SubmitRatingRequest and
        // IServiceRequest<ShotCounters>, which is how the three types here line up.
        this.AddRelation<SubmitRatingRequest, ConfigUploadRequest, ShotCounters>();
        this.AddRelation<IGetMatchConfigRequest, GetMatchConfigRequest>();
        this.AddRelation<kv, PairRequest>();
        this.AddRelation<IStatsRequest2, PlayerStatsRequest, int>();
        this.AddRelation<cmx, wf, fg>();
        this.AddRelation<xt, aps, int>();
        this.AddRelation<IInjectableRequest2, SetActiveSlotRequest, int>();
        this.AddRelation<avi, PlayerTargetRequest, int>();
        this.AddRelation<ISlotIdentifierLoader, SlotIdentifierLoader, SlotHolder>();
        this.AddRelation<bje, ClearCacheRequest>();
        this.AddRelation<SaveSlotVersionRequest, due, SlotReference>();
        this.AddRelation<ShopThumbnailRequest, RemoteTextureRequest, string>();
        this.AddRelation<ThumbnailServiceRequest, bhd, ThumbnailRequest>();
        this.AddRelation<ThumbnailStoreCommand, dvb, ThumbnailData>();
        this.AddRelation<aiv, ToggleFlagRequest, bool>();
        this.AddRelation<ILocalFileRequest, LocalFileReadRequest>();
        this.AddRelation<dff, FileSaveRequest, byte[]>();
        this.AddRelation<RoundResultRequest, SetFlagRequest, bool>();
        this.AddRelation<anf, chp>();
        this.AddRelation<FetchItemIdsRequest, cti>();
        this.AddRelation<SubmitConfigRequest, uj, EmptyPlaceholder>();
        this.AddRelation<IEmptyRequest, EmptyAnswerRequest>();
        this.AddRelation<CommitRequest, StatisticsSyncRequest, Dictionary<uint, uint>>();
        this.AddRelation<CraftRequest, SyncTableRequest, Dictionary<uint, uint>>();
        this.AddRelation<CrateThresholdsRequest, CrateListRequest>();
        this.AddRelation<dsw, dqa>();
        this.AddRelation<ISlotRequest, LoadSlotRequest>();
        this.AddRelation<IPlayerDataRequest, PlayerDataRequest, string>();
        this.AddRelation<IUserIdsRequest, GetUserIdsRequest>();
        this.AddRelation<ISyncPlayerTrait, SyncPlayerRequest, StateFlag>();
        this.AddRelation<cka, czl>();
        this.AddRelation<agy, bhc, string>();
        this.AddRelation<GetOverclockerLevelsRequest, OverclockerLevelsTask>();
        this.AddRelation<GetOverclockerConfigRequest, PlayerProfileRequest>();
        this.AddRelation<GetTotalPlayerStatsRequest, TotalPlayerStatsRequest>();
        this.AddRelation<IDragDataRequest, RobotDragDataRequest>();
        this.AddRelation<IMapStartRequest, MapStartRequest>();
        this.AddRelation<GetFusionTowersRequest, FetchFusionTowersRequest>();
        this.AddRelation<der, djc>();
        this.AddRelation<ClockRequest, ServerTimeRequest>();
        this.AddRelation<bvi, cyc>();
        this.AddRelation<ReviewStatusRequest, LeagueRewardsRequest>();
        this.AddRelation<PlayerLevelRequest, PlayerRankRequest>();
        this.AddRelation<CubeCatalogRequest, cco>();
        this.AddRelation<dua, bgp>();
        this.AddRelation<IRequestMarker5, EmptyPhotonRequest>();
        this.AddRelation<uy, RoomStatusRequest>();
        this.AddRelation<wu, OpenCrateRequest, int>();
        this.AddRelation<amn, CounterRequest>();
        this.AddRelation<avy, FriendListRequest>();
        this.AddRelation<IClearInviteHandler, ClearInviteRequest, NamedString>();
        this.AddRelation<asr, cyd>();
        this.AddRelation<ael, dqb>();
        this.AddRelation<CubeCountsRequest, GetCubeCountsRequest>();
        this.AddRelation<AvatarServiceRequest, MatchStatusRequest>();
        this.AddRelation<cym, ayz, FeatureToggle>();
        this.AddRelation<dxi, SubmitPayloadRequest, byte[]>();
        this.AddRelation<IDataRequest, InventoryRequest, IdListHolder>();
        this.AddRelation<bco, ControlSettingsRequest2, ControlBinding>();
        this.AddRelation<mf, ControlSettingsRequest>();
        this.AddRelation<dqm, ccx>();
        this.AddRelation<cyf, PracticeModeRequest>();
        this.AddRelation<IRequestMarker, CachedIntListRequest>();
        this.AddRelation<SettingsRequest, StatusFlagsRequest>();
        this.AddRelation<dyd, ccw>();
        this.AddRelation<GetStageRequest, LoadStageRequest>();
        this.AddRelation<IRequestMarker4, SelectSlotRequest>();
        this.AddRelation<AnalyticsRequest, GameOperationRequest>();
        this.AddRelation<IServiceAnswer2, ServerStatusRequest2>();
        this.AddRelation<ResetRobotRequest, ResetRobotServiceRequest, ResetRobotInput>();
        this.AddRelation<IRequestMarker3, ValidateGameGuidRequest>();
        this.AddRelation<IChangeConnectionWithPlugin, StatusRequest>();
        this.AddRelation<dij, aef>();
        this.AddRelation<IAnswerable, CubeIdsRequest>();
        this.AddRelation<cct, SyncIdSetRequest>();
        this.AddRelation<BrawlRequest, GetBrawlClientRequest>();
        this.AddRelation<cze, RobotValidationRequest>();
        this.AddRelation<ScaleRequest, bno>();
        this.AddRelation<aeg, cbg>();
        this.AddRelation<IBrawlLanguageRequest, BrawlOverrideLanguageStringsRequest>();
        this.AddRelation<bba, wh, int>();
    }
}
/// <summary>
/// Sends operation code 10 with the player name under parameter key 7. It answers by dropping that
/// name from the shared GameStaticState.UnlockedTags collection and returning a snapshot of what
/// remains.
/// </summary>
internal sealed class UnblockPlayerRequest : ArrayRequestBase<FriendListResponse>, IServiceRequest, IServiceRequest<string>, IAnswerOnComplete<FriendListResponse>, FriendRemoveRequest
{
    private string playerName;
    public UnblockPlayerRequest() : base(ObfuscatedStrings.GetString(1517074033), ObfuscatedStrings.GetString(1517074977), 0) { }
    
    protected override byte GetOperationCode()
    {
        return 10;
    }
    
    /// <summary>
    /// Must be called before the request is built or parsed. Otherwise parameter 7 is null, and
    /// ParseResponse throws a NullReferenceException on ToUpper.
    /// </summary>
    public void Inject(string name)
    {
        this.playerName = name;
    }
    
    protected override ExitGames.Client.Photon.OperationRequest BuildOperationRequest()
    {
        return new ExitGames.Client.Photon.OperationRequest {
            OperationCode = this.GetOperationCode(), 
            Parameters = new Dictionary<byte, object> {{(byte) 7, this.playerName}}
        };
    }
    
    /// <summary>
    /// The response content is not read; only the request's own name is used. The key removed is
    /// the upper-cased name. The returned set is a new HashSet with case-insensitive comparison, so
    /// later changes to UnlockedTags do not alter a response already handed out.
    /// </summary>
    protected override FriendListResponse ParseResponse(ExitGames.Client.Photon.OperationResponse response)
    {
        GameStaticState.UnlockedTags.Remove(this.playerName.ToUpper());
        return new FriendListResponse {
            wle = true, 
            wlf = null, 
            wlg = new HashSet<string>(GameStaticState.UnlockedTags, StringComparer.InvariantCultureIgnoreCase)
        };
    }
}
/// <summary>
/// Node that groups a player's input, a dnk component and movement data under one entity ID; the
/// ECS fills the public fields.
/// </summary>
internal sealed class ProfileNode : NodeWithID
{
    public PlayerInput playerInput;
    public dnk stateComponent;
    public MovementData movementData;
}
/// <summary>
/// Runs a TaskService, and for as long as it ends with a non-null behaviour, shows an error dialog
/// built from that behaviour. It then waits, yielding each frame, until the user picks retry or the
/// alternative.
/// </summary>
internal sealed class TaskSequence : IEnumerable
{
    private TaskService taskService;
    private Action onRetry;
    private Action onError;
    public TaskSequence(TaskService task, Action retry, Action error)
    {
        this.taskService = task;
        this.onRetry = retry;
        this.onError = error;
    }
    
    public IEnumerator GetEnumerator()
    {
        // Yielding the service first lets the task runner execute it. The loop below treats a
        // non-null behaviour afterwards as the failure signal.
        yield return this.taskService;
        while (this.taskService.behaviour != null)
        {
            // The behaviour is copied to a local so that the alternative callback acts on this
            // failure's behaviour, even if the service's field changes during a retry.
            ServiceBehaviour behaviour = this.taskService.behaviour;
            SequenceChoice choice = SequenceChoice.Waiting;
            // onError runs once per failure, before the dialog appears. onRetry runs only when the
            // user picks retry.
            if (this.onError != null)
            {
                this.onError();
            }
            // The first callback handles retry: it calls onRetry and sets choice to Retry. The
            // second calls behaviour.Alternative, if set, and sets choice to Alternative. Both
            // write the captured local, which the wait loop below polls. The exception's stack
            // trace is passed along with the dialog data.
            ErrorReporter2.ShowError(new ErrorDialogData(behaviour.errorTitle, behaviour.errorBody, Localization.Get(ObfuscatedStrings.GetString(1517078120)), behaviour.alternativeText, () => {
                if (this.onRetry != null)
                {
                    this.onRetry();
                }
                choice = SequenceChoice.Retry;
            }, () => {
                if (behaviour.Alternative != null)
                {
                    behaviour.Alternative();
                }
                choice = SequenceChoice.Alternative;
            }), behaviour.exceptionThrown.StackTrace, true);
            // Yields null on each iteration until a dialog button changes choice, so the sequence
            // blocks its runner without blocking the frame.
            while (choice == SequenceChoice.Waiting)
            {
                yield return null;
            }
            // Picking the alternative ends the sequence without running the service again.
            if (choice != SequenceChoice.Retry)
            {
                yield break;
            }
            // Retry reruns the service, and the while condition re-checks behaviour. Each further
            // failure shows a fresh dialog, so the loop ends only on success or on the
            // alternative.
            yield return this.taskService;
        }
    }
    
    /// <summary>
    /// Waiting is the initial value. The dialog callbacks set Retry or Alternative.
    /// </summary>
    private enum SequenceChoice
    {
        Waiting,
        Retry,
        Alternative
    }
}
/// <summary>
/// Read-only snapshot of health, max health, armor and an alive flag. The parameterless constructor
/// leaves every number at 0 and alive false.
/// </summary>
internal sealed class UnitVitals
{
    private uint maxHealth;
    private uint health;
    private uint armor;
    private bool alive;
    public UnitVitals()
    {
    }
    /// <summary>
    /// The parameter order (health, armor, alive, maxHealth) differs from the field order, so
    /// callers must pass maxHealth last.
    /// </summary>
    public UnitVitals(uint health, uint armor, bool alive, uint maxHealth)
    {
        this.maxHealth = maxHealth;
        this.health = health;
        this.armor = armor;
        this.alive = alive;
    }

    public uint GetHealth()
    {
        return this.health;
    }

    public uint GetMaxHealth()
    {
        return this.maxHealth;
    }

    public uint GetArmor()
    {
        return this.armor;
    }

    public bool IsAlive()
    {
        return this.alive;
    }
}
/// <summary>
/// Once injection completes, creates three requests, sets one flag on each, and queues them as a
/// single ParallelTaskCollection on the world-switch task list, so they run together.
/// </summary>
internal sealed class StartupTasksInitializer : IInjectionListener
{
    private WorldSwitchService taskRunner;
    private ServiceContainer requestFactory;
    public StartupTasksInitializer()
    {
    }
    [Inject]
    internal WorldSwitchService TaskRunner
    {
        private get
        {
            return this.taskRunner;
        }

        set
        {
            this.taskRunner = value;
        }
    }
    [Inject]
    internal ServiceContainer RequestFactory
    {
        private get
        {
            return this.requestFactory;
        }

        set
        {
            this.requestFactory = value;
        }
    }

    /// <summary>
    /// Relies on TaskRunner and RequestFactory already being set, since both are read here.
    /// </summary>
    public void OnDependenciesInjected()
    {
        var tasks = new ParallelTaskCollection();
        var friendListRequest = RequestFactory.Create<FriendListRequest2>();
        friendListRequest.SetCancelled(true);
        var clanRequest = RequestFactory.Create<YourClanRequest>();
        clanRequest.SetHandled(true);
        var itemRequest = RequestFactory.Create<IItemRequest>();
        itemRequest.SetHasRetrieved(true);
        // The first request is added with an as-cast, which adds null if it is not an ITask. The
        // other two use direct casts, which throw InvalidCastException in that case.
        tasks.Add(friendListRequest as ITask);
        tasks.Add((ITask) clanRequest);
        tasks.Add((ITask) itemRequest);
        TaskRunner.GetWorldSwitchTasks().Add(tasks);
    }
    
}
/// <summary>
/// Reports two things to WeaponStateController. Each tick it sends the largest crosshair accuracy
/// modifier among the local player's shield generator nodes for the selected item. It also sends a
/// fire state whenever a subscribed hit event arrives for a non-critical hit.
/// </summary>
internal sealed class CrosshairAccuracyEngine : IWaitForFrameworkDestruction, IEngine, INodesEngine, IInjectionListener, INodeEngine<INode>, ITickable, ITickableBase
{
    private ItemDescriptor currentItem;
    /// <summary>
    /// Shield generator nodes owned by the local player, grouped by item descriptor and keyed by
    /// node ID within each group.
    /// </summary>
    private Dictionary<ItemDescriptor, Dictionary<int, ShieldGeneratorNode>> nodesByItem = new Dictionary<ItemDescriptor, Dictionary<int, ShieldGeneratorNode>>();
    /// <summary>
    /// Either the same dictionary instance stored in nodesByItem for the current item, so later
    /// adds to that group show up in Tick at once, or a fresh empty dictionary when the item has no
    /// group yet.
    /// </summary>
    private Dictionary<int, ShieldGeneratorNode> activeNodes = new Dictionary<int, ShieldGeneratorNode>();
    private WeaponStateController weaponState;
    private TargetingService targetingService;
    private InventoryEvents inventoryEvents;
    /// <summary>
    /// OnItemSelected is the item-added listener, so each item the inventory reports becomes the
    /// current item. The matching removal happens when the framework is destroyed.
    /// </summary>
    void IInjectionListener.OnDependenciesInjected()
    {
        this.ItemRegistry.AddItemAddedListener(this.OnItemSelected);
    }
    
    void IWaitForFrameworkDestruction.OnFrameworkDestroyed()
    {
        this.ItemRegistry.RemoveItemAddedListener(this.OnItemSelected);
    }
    
    [Inject]
    internal WeaponStateController AccuracyService
    {
        private get
        {
            return this.weaponState;
        }

        set
        {
            this.weaponState = value;
        }
    }
    [Inject]
    internal TargetingService WeaponService
    {
        private get
        {
            return this.targetingService;
        }

        set
        {
            this.targetingService = value;
        }
    }
    [Inject]
    internal InventoryEvents ItemRegistry
    {
        private get
        {
            return this.inventoryEvents;
        }

        set
        {
            this.inventoryEvents = value;
        }
    }

    /// <summary>
    /// Lists 13 node types for the framework to route here. Add acts only on the shield generator,
    /// ComponentNode5 and PlayerNode5 branches; Remove checks each type separately.
    /// </summary>
    public Type[] AcceptedNodes()
    {
        return new Type[] {typeof(WeaponNode2), typeof(TargetNode3), typeof(PlayerSetupNode), typeof(ProjectileNode), typeof(ProjectileNode2), typeof(dho), typeof(ShieldGeneratorNode), typeof(EmptyOperationRequest), typeof(ConfigHolder), typeof(ShieldNode), typeof(PlayerNode3), typeof(TurretNode), typeof(DroneNode)};
    }
    
    /// <summary>
    /// The shield generator check and the ComponentNode5/PlayerNode5 chain are independent, so a
    /// node can pass through both.
    /// </summary>
    public void Add(INode node)
    {
        if (node is ShieldGeneratorNode && (node as ShieldGeneratorNode).position.weaponOwnedByMe)
        {
            var generator = node as ShieldGeneratorNode;
            var descriptor = generator.input.itemDescriptor;
            if (!this.nodesByItem.ContainsKey(descriptor))
            {
                this.nodesByItem.Add(descriptor, new Dictionary<int, ShieldGeneratorNode>());
            }
            // Dictionary.Add throws ArgumentException if a node with the same ID is already in
            // this item's group.
            this.nodesByItem[descriptor].Add(generator.ID, generator);
            // If the current item had no group when it was selected, activeNodes is a separate
            // empty dictionary. Re-running OnItemSelected makes it point at the group just
            // created. For example, select item A with no generators, then add A's first
            // generator: Tick would miss it without this call.
            if (descriptor.Equals(this.currentItem))
            {
                this.OnItemSelected(0, this.currentItem);
            }
        }
        // A ShieldNode gets only its secondary-impact event wired to OnShotFired. Any other owned
        // ComponentNode5 gets all four Crew events through Subscribe.
        if (node is ComponentNode5 && (node as ComponentNode5).cooldown.weaponOwnedByMe)
        {
            if (node is ShieldNode)
            {
                var shield = node as ShieldNode;
                shield.animation.GetHitSecondaryImpact().subscribers += this.OnShotFired;
            }
            else
            {
                this.Subscribe(node as ComponentNode5);
            }
        } else if (node is PlayerNode5 && (node as PlayerNode5).Health.__n8b995c88f7907b4ef0b39d6e()) {
            if (node is dho)
            {
                var otherNode = node as dho;
                otherNode.Effects.GetHitSecondaryImpact().subscribers += this.OnShotFired;
            }
            else
            {
                this.Subscribe(node as PlayerNode5);
            }
        }
    }
    
    private void Subscribe(ComponentNode5 node)
    {
        this.Subscribe(node.animation);
    }
    
    private void Subscribe(PlayerNode5 node)
    {
        this.Subscribe(node.Effects);
    }
    
    /// <summary>
    /// Each type test runs on its own, so a node matching several types is unsubscribed once for
    /// each match.
    /// </summary>
    public void Remove(INode node)
    {
        if (node is ShieldGeneratorNode && (node as ShieldGeneratorNode).position.weaponOwnedByMe)
        {
            var generator = node as ShieldGeneratorNode;
            var descriptor = generator.input.itemDescriptor;
            // The indexer throws KeyNotFoundException if no generator with this descriptor was
            // ever added. If this group is the active one, the node also drops out of Tick right
            // away.
            this.nodesByItem[descriptor].Remove(generator.ID);
        }
        if (node is EmptyOperationRequest)
        {
            var emptyNode = node as EmptyOperationRequest;
            this.Unsubscribe(emptyNode.animation);
        }
        if (node is ConfigHolder)
        {
            var configNode = node as ConfigHolder;
            this.Unsubscribe(configNode.animation);
        }
        if (node is ShieldNode)
        {
            var shield = node as ShieldNode;
            shield.animation.GetHitSecondaryImpact().subscribers -= this.OnShotFired;
        }
        if (node is PlayerNode3)
        {
            var playerNode = node as PlayerNode3;
            this.Unsubscribe(playerNode.animation);
        }
        if (node is TurretNode)
        {
            var turret = node as TurretNode;
            this.Unsubscribe(turret.animation);
        }
        if (node is WeaponNode2)
        {
            var weapon = node as WeaponNode2;
            this.Unsubscribe(weapon.Events);
        }
        if (node is PlayerNode5)
        {
            var player = node as PlayerNode5;
            this.Unsubscribe(player.Effects);
        }
        if (node is ProjectileNode)
        {
            var projectile = node as ProjectileNode;
            this.Unsubscribe(projectile.ios);
        }
        if (node is ProjectileNode2)
        {
            var secondProjectile = node as ProjectileNode2;
            this.Unsubscribe(secondProjectile.kgx);
        }
        if (node is dho)
        {
            var otherNode = node as dho;
            otherNode.Effects.GetHitSecondaryImpact().subscribers -= this.OnShotFired;
        }
    }
    
    /// <summary>
    /// Enemy hits and the second event both go to OnShotFired, environment hits to OnShotHit, and
    /// protonium hits to OnShotEnded. Unsubscribe must mirror this exact mapping to detach every
    /// handler.
    /// </summary>
    private void Subscribe(Crew crew)
    {
        crew.GetHitEnemy().subscribers += this.OnShotFired;
        crew.__nbb50baa55847446fee849c12().subscribers += this.OnShotFired;
        crew.GetHitEnvironment().subscribers += this.OnShotHit;
        crew.GetHitProtonium().subscribers += this.OnShotEnded;
    }
    
    private void Unsubscribe(Crew crew)
    {
        crew.GetHitEnemy().subscribers -= this.OnShotFired;
        crew.__nbb50baa55847446fee849c12().subscribers -= this.OnShotFired;
        crew.GetHitEnvironment().subscribers -= this.OnShotHit;
        crew.GetHitProtonium().subscribers -= this.OnShotEnded;
    }
    
    /// <summary>
    /// Critical hits are ignored. Otherwise it reports false with the hit's seed. OnShotEnded does
    /// the same, and OnShotHit reports true.
    /// </summary>
    private void OnShotFired(Crew crew, HitInfo hit)
    {
        if (hit.IsCritical == false)
        {
            this.AccuracyService.NotifyFireState(false, hit.Seed);
        }
    }
    
    private void OnShotHit(Crew crew, HitInfo hit)
    {
        if (hit.IsCritical == false)
        {
            this.AccuracyService.NotifyFireState(true, hit.Seed);
        }
    }
    
    private void OnShotEnded(Crew crew, HitInfo hit)
    {
        if (hit.IsCritical == false)
        {
            this.AccuracyService.NotifyFireState(false, hit.Seed);
        }
    }
    
    /// <summary>
    /// The index argument is ignored. Only the descriptor decides which generator group becomes
    /// active.
    /// </summary>
    private void OnItemSelected(int index, ItemDescriptor item)
    {
        this.currentItem = item;
        if (this.nodesByItem.ContainsKey(item))
        {
            this.activeNodes = this.nodesByItem[item];
        }
        else
        {
            this.activeNodes = new Dictionary<int, ShieldGeneratorNode>();
        }
    }
    
    /// <summary>
    /// Starts at 0 and keeps the largest modifier, so an empty group or all-negative modifiers
    /// report 0. For example, modifiers 0.2 and 0.5 report 0.5. Null entries are skipped, and the
    /// value is sent every tick even when unchanged.
    /// </summary>
    public void Tick(float deltaTime)
    {
        float modifier = 0f;

        var cache = this.activeNodes.GetEnumerator();
        while (cache.MoveNext())
        {
            var nodeToProcess = cache.Current.Value;
            if (nodeToProcess != null)
            {
                modifier = Mathf.Max(nodeToProcess.generator.crosshairAccuracyModifier, modifier);
            }
        }
        
        this.AccuracyService.NotifySpreadChanged(modifier);
    }
    
}
/// <summary>
/// Keeps a list of local TargetingNode2 nodes. Whenever the list changes, it recounts how many
/// share each thrust direction and how many pitch up or down. It then pushes those counts to every
/// node in the list.
/// </summary>
internal sealed class DiminishingReturnsEngine : SingleNodeEngine<TargetingNode2>, IEngine, IQueryableNodeEngine, ITickable, ITickableBase
{
    private int lastNodeCount;
    private Svelto.ECS.IEngineNodeDB nodesDatabase;
    private Svelto.DataStructures.FasterList<TargetingNode2> nodes = new Svelto.DataStructures.FasterList<TargetingNode2>();
    /// <summary>
    /// Indexed by the thrust direction cast to int, so every direction value must be below the
    /// length returned by AtlasConstants.hry().
    /// </summary>
    private int[] countsByCategory = new int[AtlasConstants.hry()];
    /// <summary>
    /// Only local nodes are tracked and subscribed. Remove applies the same test, so subscriptions
    /// stay paired.
    /// </summary>
    protected override void Add(TargetingNode2 node)
    {
        if (node.TargetComponent.IsLocal())
        {
            this.nodes.Add(node);
            node.FaceChangeEvent.GetFaceChanged().subscribers += this.OnFaceChanged;
        }
    }
    
    protected override void Remove(TargetingNode2 node)
    {
        if (node.TargetComponent.IsLocal())
        {
            this.nodes.UnorderredRemove(node);
            node.FaceChangeEvent.GetFaceChanged().subscribers -= this.OnFaceChanged;
        }
    }
    
    /// <summary>
    /// Tick runs the recount only when the list size differs from the last size recorded. Add and
    /// Remove do not trigger the recount themselves; the next tick does.
    /// </summary>
    public void Tick(float deltaTime)
    {
        if (this.lastNodeCount != this.nodes.Count)
        {
            this.UpdateDiminishingReturns();
            this.lastNodeCount = this.nodes.Count;
        }
    }
    
    /// <summary>
    /// A true value removes the node and false adds it back. The recount runs immediately, and
    /// lastNodeCount is synced so the next Tick does not repeat it. This needs nodesDB to be set
    /// before any face change arrives.
    /// </summary>
    private void OnFaceChanged(FaceChangeEvent change, int nodeId)
    {
        TargetingNode2 node;
        if (this.GetNodesDB().QueryNode(nodeId, out node) && node.TargetComponent.IsLocal())
        {
            if (change.value)
            {
                this.nodes.UnorderredRemove(node);
            }
            else
            {
                this.nodes.Add(node);
            }
            this.UpdateDiminishingReturns();
            this.lastNodeCount = this.nodes.Count;
        }
    }
    
    /// <summary>
    /// Makes two passes over the list, because each node's value depends on the totals over all
    /// nodes. Example: three nodes, two with thrust direction A and one with B; the A nodes each
    /// receive 2 and the B node receives 1.
    /// </summary>
    private void UpdateDiminishingReturns()
    {
        Array.Clear(this.countsByCategory, 0, this.countsByCategory.Length);
        int num = 0;
        int downCount = 0;
        for (int i = 0; i < this.nodes.Count; i++)
        {
            this.countsByCategory[(int) this.nodes[i].SensorComponent.GetThrustDirection()]++;
            var cube = this.nodes[i];
            if (cube.SensorComponent.GetPitchDirection() == CubeFace.Up)
            {
                num++;
            }
            else if (cube.SensorComponent.GetPitchDirection() == CubeFace.Down)
            {
                downCount++;
            }
        }
        for (int j = 0; j < this.nodes.Count; j++)
        {
            var node = this.nodes[j];
            // Carries the node ID and the number of nodes sharing this node's thrust direction,
            // with 0 as the third value.
            var data = new GridPoint(node.ID, this.countsByCategory[(int) node.SensorComponent.GetThrustDirection()], 0);
            node.CombatEntity.updateDiminishingReturnsValue.Dispatch(ref data);
            // Every node receives the same totals. The down-pitch count goes to SetCount and the
            // up-pitch count to SetIndex.
            node.ConfigComponent.SetCount(downCount);
            node.ConfigComponent.SetIndex(num);
        }
    }
    
    private Svelto.ECS.IEngineNodeDB GetNodesDB()
    {
        return this.nodesDatabase;
    }
    
    /// <summary>
    /// Write-only so the ECS framework can inject the node database. GetNodesDB is the only reader.
    /// </summary>
    public Svelto.ECS.IEngineNodeDB nodesDB
    {
        set
        {
            this.nodesDatabase = value;
        }
    }
    
}
/// <summary>
/// Packs a ready flag and two small integers into three bytes in a fixed order.
/// </summary>
internal sealed class ReadyStatePacket : SerializableBase
{
    public bool isReady;
    public int index;
    public int slot;
    public ReadyStatePacket()
    {
    }
    public ReadyStatePacket(byte[] data) : base(data)
    {
    }
    
    public void SetState(bool ready, int stateIndex, int slotIndex)
    {
        this.isReady = ready;
        this.index = stateIndex;
        this.slot = slotIndex;
    }
    
    public override byte[] Serialize()
    {
        using (var memoryStream = new MemoryStream())
        {
            using (var cache = new BinaryWriter(memoryStream))
            {
                cache.Write(this.isReady);
                // Only the low 8 bits of index and slot are written, so 300 is read back as 44 and
                // -1 as 255. Callers must keep both values in the range 0 to 255.
                cache.Write((byte) this.index);
                cache.Write((byte) this.slot);
                return memoryStream.ToArray();
            }
        }
    }
    
    /// <summary>
    /// Must read fields in the same order and widths Serialize writes: one bool byte, then the
    /// index byte, then the slot byte.
    /// </summary>
    public override void Deserialize(byte[] data)
    {
        using (var memoryStream = new MemoryStream(data))
        {
            using (var cache = new BinaryReader(memoryStream))
            {
                this.isReady = cache.ReadBoolean();
                this.index = (int) cache.ReadByte();
                this.slot = (int) cache.ReadByte();
            }
        }
    }
    
}
/// <summary>
/// Counts the ids registered during one window and, on Evaluate, compares them with the previous
/// window to fire edge events. Ids are split into visible targets and self by comparing the team
/// value returned for each id with ownerId.
/// </summary>
internal sealed class TargetTracker3
{
    private TargetingService targetingService;
    public Action<int, List<int>, float> OnTargetsUpdated;
    public Action<int> OnTargetGained;
    public Action<int> OnTargetLost;
    private int ownerId;
    private List<int> visibleTargets;
    private int previousTargetCount;
    private int selfCount;
    private int previousSelfCount;
    private Vector3 position;
    private float interval;
    public TargetTracker3(TargetingService service, int owner, Vector3 startPosition, float updateInterval)
    {
        // Only OnTargetsUpdated gets a no-op default. OnTargetGained and OnTargetLost must be
        // assigned before Evaluate reaches them, or invoking them throws a NullReferenceException.
        this.OnTargetsUpdated = (id, targets, time) => { };
        this.visibleTargets = new List<int>();
        this.targetingService = service;
        this.ownerId = owner;
        this.SetPosition(startPosition);
        this.SetInterval(updateInterval);
    }

    public Vector3 GetPosition()
    {
        return this.position;
    }

    private void SetPosition(Vector3 value)
    {
        this.position = value;
    }

    public float GetInterval()
    {
        return this.interval;
    }

    private void SetInterval(float value)
    {
        this.interval = value;
    }

    private int TargetCount()
    {
        return this.visibleTargets.Count;
    }

    /// <summary>
    /// Registering the same id twice adds it twice, so TargetCount counts registrations rather than
    /// distinct ids.
    /// </summary>
    public void RegisterTarget(int targetId)
    {
        int num = targetingService.GetTeam(TargetType.Player, targetId);
        if (this.IsOtherPlayer(num))
        {
            this.visibleTargets.Add(targetId);
            return;
        }
        this.selfCount++;
    }

    /// <summary>
    /// Gained fires when targets first appear with no self registered, or when self clears while
    /// targets remain. Lost fires when targets vanish with no self, or when self appears while
    /// targets exist. Example: the previous window had 0 targets and 0 self, and this one has 2
    /// targets and 0 self, so Gained fires. If the next window has 2 targets and 1 self, Lost
    /// fires.
    /// </summary>
    public void Evaluate(float time)
    {
        if ((this.TargetsAppeared() && !this.HasSelf()) || ((this.SelfCleared() && this.HasTargets())))
        {
            this.OnTargetGained(this.ownerId);
        }
        else if ((this.TargetsDisappeared() && !this.HasSelf()) || ((this.SelfAppeared() && this.HasTargets())))
        {
            this.OnTargetLost(this.ownerId);
        }
        if (!this.HasSelf() || !this.HasTargets())
        {
            // Skipped only when both self and targets are present. The list passed is the live
            // one, which is cleared just below, so listeners must copy it if they keep it.
            this.OnTargetsUpdated(this.ownerId, this.visibleTargets, time);
        }
        // Saves this window's counts as the previous ones and resets the current counts, so each
        // window starts empty.
        this.previousTargetCount = this.TargetCount();
        this.visibleTargets.Clear();
        this.previousSelfCount = this.selfCount;
        this.selfCount = 0;
    }

    private bool TargetsAppeared()
    {
        return this.previousTargetCount == 0 && this.TargetCount() > 0;
    }

    private bool IsOtherPlayer(int playerId)
    {
        return playerId != this.ownerId;
    }

    private bool HasSelf()
    {
        return this.selfCount > 0;
    }

    private bool TargetsDisappeared()
    {
        return this.TargetCount() == 0 && this.previousTargetCount > 0;
    }

    private bool SelfCleared()
    {
        return this.selfCount == 0 && this.previousSelfCount > 0;
    }

    private bool HasTargets()
    {
        return this.TargetCount() > 0;
    }

    private bool SelfAppeared()
    {
        return this.previousSelfCount == 0 && this.selfCount > 0;
    }
}

/// <summary>
/// Sends operation code 90 with the total, hits and misses under keys 43, 97 and 98, and a trimmed
/// text resource under key 99.
/// </summary>
internal sealed class ConfigUploadRequest : ExitAwareOperation, IServiceRequest, IServiceRequest<ShotCounters>, IAnswerOnComplete, SubmitRatingRequest
{
    private ShotCounters counters;
    public ConfigUploadRequest() : base(ObfuscatedStrings.GetString(1517125874), ObfuscatedStrings.GetString(1517132363), 0) { }

    protected override byte GetOperationCode()
    {
        return 90;
    }

    /// <summary>
    /// Copies the three counters into a new ShotCounters, so later changes to the source object do
    /// not change what is sent.
    /// </summary>
    public void Inject(ShotCounters source)
    {
        this.counters = new ShotCounters
        {
            Total = source.Total, 
            Hits = source.Hits, 
            Misses = source.Misses
        };
    }

    protected override ExitGames.Client.Photon.OperationRequest BuildOperationRequest()
    {
        var operationRequest = new ExitGames.Client.Photon.OperationRequest {OperationCode = this.GetOperationCode()};
        operationRequest.Parameters = new Dictionary<byte, object>();
        operationRequest.Parameters[43] = counters.Total;
        operationRequest.Parameters[97] = counters.Hits;
        operationRequest.Parameters[98] = counters.Misses;
        operationRequest.Parameters[99] = this.LoadResourceText();
        return operationRequest;
    }

    /// <summary>
    /// Returns an empty string when the resource is missing or is not a TextAsset, since
    /// Resources.Load then yields null or the as-cast fails.
    /// </summary>
    private string LoadResourceText()
    {
        var textAsset = Resources.Load(ObfuscatedStrings.GetString(1517075505)) as TextAsset;
        if (textAsset != null)
        {
            return textAsset.text.Trim();
        }
        return string.Empty;
    }
}
/// <summary>
/// Every avatar entity is built from one shared builder array holding a single DataNode builder.
/// Each instance supplies only its own components.
/// </summary>
internal sealed class AvatarEntityDescriptor : EntityDescriptor
{
    private static readonly INodeBuilder[] nodeBuilders;
    public AvatarEntityDescriptor(object[] components) : base(nodeBuilders, components)
    {
    }

    /// <summary>
    /// The static constructor runs before the first instance is created, so nodeBuilders is set
    /// before any base constructor receives it.
    /// </summary>
    static AvatarEntityDescriptor()
    {
        nodeBuilders = new INodeBuilder[]
        {
            new NodeBuilder<DataNode>()
        };
    }
}
/// <summary>
/// Fans each character input out to every registered handler through one multicast delegate.
/// </summary>
internal sealed class CharacterInputRelay : Svelto.ES.Legacy.IComponent, ICharacterInputListener, IEditingHandler, StatusSource
{
    private Action<CharacterInputArgs> characterInputHandlers;
    public CharacterInputRelay()
    {
    }
    /// <summary>
    /// Synchronized locks on the instance, so concurrent add and remove calls cannot overwrite each
    /// other's combined delegate.
    /// </summary>
    [MethodImpl(MethodImplOptions.Synchronized)]
    public void AddInputListener(Action<CharacterInputArgs> handler)
    {
        this.characterInputHandlers = (Action<CharacterInputArgs>) Delegate.Combine(this.characterInputHandlers, handler);
    }
    
    [MethodImpl(MethodImplOptions.Synchronized)]
    public void RemoveInputListener(Action<CharacterInputArgs> handler)
    {
        // Delegate.Remove drops the last occurrence of the handler. A handler added twice needs
        // two removals.
        this.characterInputHandlers = (Action<CharacterInputArgs>) Delegate.Remove(this.characterInputHandlers, handler);
    }
    
    public void HandleCharacterInput(CharacterInputArgs input)
    {
        // Reads the field once into a local, so a concurrent removal cannot set it to null between
        // the null check and the call. Handlers run in the order they were added.
        var handlers = this.characterInputHandlers;
        if (handlers != null)
        {
            handlers(input);
        }
    }
}
/// <summary>
/// Sends operation code 3 with two values copied in by Inject, placed under parameter keys 7 and 2.
/// Its first base argument is the same lookup used by UnblockPlayerRequest.
/// </summary>
internal sealed class AuthenticationRequest : DelayedFallbackTask, IServiceRequest, IServiceRequest<yx>, IAnswerOnComplete, cwd
{
    private string username;
    private string credential;
    public AuthenticationRequest() : base(ObfuscatedStrings.GetString(1517074033), ObfuscatedStrings.GetString(1517075013), 0) { }
    
    protected override byte GetOperationCode()
    {
        return 3;
    }
    
    /// <summary>
    /// Inject must be called before the request is built. Otherwise both parameters are sent as
    /// null.
    /// </summary>
    public void Inject(yx login)
    {
        this.username = login.lah;
        this.credential = login.lai;
    }
    
    protected override ExitGames.Client.Photon.OperationRequest BuildOperationRequest()
    {
        return new ExitGames.Client.Photon.OperationRequest {
            OperationCode = this.GetOperationCode(), 
            Parameters = new Dictionary<byte, object> {{(byte) 7, this.username}, {(byte) 2, this.credential}}
        };
    }
}
