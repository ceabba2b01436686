/// <summary>
/// Keeps a registry of cube types and wires small game services together. The registry is built
/// from a catalogue of level-zero items, each with a prefab loaded by numeric id. A cube-info
/// service request then fills in stats and adds clone types derived from source types. The other
/// parts are a command that sends a stop for a player, a command that fires a timer, a two-value
/// serializer that stores one signed byte per value, and a syncer that pushes remote players'
/// motion snapshots into per-target ring buffers. There is also an engine that turns a stack count
/// into an averaged diminishing-returns factor, and a handler that updates the cached squad roster
/// when a member leaves.
/// </summary>
internal sealed class ForwardDataCommand : Svelto.Command.ICommand, Svelto.Command.Dispatcher.IInjectableCommand, Svelto.Command.IInjectableCommand<object> {
    private RobotMotionState data;
    private EventRegistry forwardingService;
    public ForwardDataCommand() {
    }
    [Svelto.IoC.Inject]
    public EventRegistry ForwardingService {
        private get {
            return forwardingService;
        }
        set {
            forwardingService = value;
        }
    }
    public Svelto.Command.ICommand Inject(object injectedData) {
        data = injectedData as RobotMotionState;
        return this;
    }
    public void Execute() {
        ForwardingService.InvokeStop(data.playerId);
    }
}
internal sealed class CubeTypeMessageObservable : Svelto.Observer.Observable<CubeTypeMessage> {
    public CubeTypeMessageObservable() {
    }
}
/// <summary>
/// Holds cube types keyed by id and by prefab name, plus a map from descriptor group id to cube
/// type. A SetCubeData overload must run before any lookup, because cubeTypes stays null until
/// then.
/// </summary>
internal sealed class CubeTypeRepository : ConfigProvider {
    private System.Collections.Generic.Dictionary<CubeTypeID, CubeTypeData> cubeTypes;
    private System.Collections.Generic.Dictionary<string, CubeTypeID> cubeTypesByName;
    private bool isReady;
    private Svelto.ServiceLayer.IServiceRequestFactory requestFactory;
    private System.Collections.Generic.List<CubeTypeID> cubeTypeIds;
    private System.Collections.Generic.Dictionary<int, CubeTypeID> cubeTypesByDescriptorHash = new System.Collections.Generic.Dictionary<int, CubeTypeID>();
    /// <summary>
    /// Returned by PositionInt3FromBOMIndex for every cube id.
    /// </summary>
    private int positionInt3FromBOMIndex;
    public CubeTypeRepository() {
        cubeTypes = null;
        isReady = false;
    }
    /// <summary>
    /// Looks up by the raw id, so an id that is not registered throws KeyNotFoundException; the
    /// same holds for every indexer-based getter below.
    /// </summary>
    int ConfigProvider.GetShields(uint cubeId) {
        CubeTypeID cubeType = new CubeTypeID(cubeId);
        return cubeTypes[cubeType].cubeData.shields;
    }
    int ConfigProvider.GetHealth(uint cubeId) {
        CubeTypeID cubeType = new CubeTypeID(cubeId);
        return cubeTypes[cubeType].cubeData.health;
    }
    /// <summary>
    /// Ignores cubeId and returns the single stored value.
    /// </summary>
    int ConfigProvider.PositionInt3FromBOMIndex(uint cubeId) {
        return positionInt3FromBOMIndex;
    }
    [Svelto.IoC.Inject]
    public Svelto.ServiceLayer.IServiceRequestFactory RequestFactory {
        private get {
            return requestFactory;
        }
        set {
            requestFactory = value;
        }
    }
    public System.Collections.Generic.List<CubeTypeID> GetCubeTypeIds() {
        return cubeTypeIds;
    }
    private void SetCubeTypeIds(System.Collections.Generic.List<CubeTypeID> ids) {
        cubeTypeIds = ids;
    }
    /// <summary>
    /// Only entries whose GetLevel() is zero become base types here; entries with a non-zero level
    /// are clones, created later in OnCubeInfoLoaded. Each prefab is loaded from Resources under
    /// the id's decimal string, and its CubeInstance data is copied in when present.
    /// </summary>
    public void SetCubeData(Svelto.DataStructures.ReadOnlyDictionary<CubeTypeID, BuildableItemData> catalogue) {
        System.Collections.Generic.Dictionary<uint, CubeTypeData> cubeData = new System.Collections.Generic.Dictionary<uint, CubeTypeData>();
        foreach (System.Collections.Generic.KeyValuePair<CubeTypeID, BuildableItemData> entry in catalogue) {
            if (entry.Value.GetLevel() != 0u) {
                continue;
            }
            CubeTypeData cubeType = new CubeTypeData();
            cubeType.prefab = UnityEngine.Resources.Load<UnityEngine.GameObject>(entry.Key.ID.ToString());
            CubeInstance asset = cubeType.prefab.GetComponent<CubeInstance>();
            if (asset != null) {
                cubeType.cubeData.CloneFrom(asset.cubeData);
            }
            // The cube type is set after CloneFrom so that the catalogue key wins over whatever
            // the prefab asset held.
            cubeType.cubeData.cubeType = entry.Key;
            cubeData.Add(entry.Key.ID, cubeType);
        }
        SetCubeData(cubeData);
    }
    /// <summary>
    /// Rebuilds both lookup maps from scratch. Dictionary.Add throws on a duplicate key, so two
    /// entries whose prefabs share a name fail here.
    /// </summary>
    public void SetCubeData(System.Collections.Generic.Dictionary<uint, CubeTypeData> cubeData) {
        cubeTypes = new System.Collections.Generic.Dictionary<CubeTypeID, CubeTypeData>();
        cubeTypesByName = new System.Collections.Generic.Dictionary<string, CubeTypeID>();
        foreach (System.Collections.Generic.KeyValuePair<uint, CubeTypeData> entry in cubeData) {
            CubeTypeID cubeType = new CubeTypeID(entry.Key);
            cubeTypes.Add(cubeType, entry.Value);
            cubeTypesByName.Add(entry.Value.prefab.name, cubeType);
        }
        // The id list is built only after RequestCubeInfo returns, so clone ids added by
        // OnCubeInfoLoaded appear in it only if the service answered before returning.
        RequestCubeInfo();
        SetCubeTypeIds(new System.Collections.Generic.List<CubeTypeID>(cubeTypes.Keys));
    }
    private void RequestCubeInfo() {
        CubeInfoRequest request = RequestFactory.Create<CubeInfoRequest>();
        // Success goes to OnCubeInfoLoaded and failure to OnRequestFailed, which only shows an
        // error and leaves isReady false.
        request.SetAnswer(new Svelto.ServiceLayer.ServiceAnswer<Svelto.DataStructures.ReadOnlyDictionary<CubeTypeID, BuildableItemData>>(new System.Action<Svelto.DataStructures.ReadOnlyDictionary<CubeTypeID, BuildableItemData>>(OnCubeInfoLoaded), new System.Action<Svelto.ServiceLayer.ServiceBehaviour>(OnRequestFailed)));
        ((Svelto.ServiceLayer.IServiceRequest)request).Execute();
    }
    private void OnRequestFailed(Svelto.ServiceLayer.ServiceBehaviour behaviour) {
        ErrorReporter2.ShowError(behaviour);
    }
    /// <summary>
    /// For a known id, a zero level means a base type: it gets the item's stats and then has its
    /// connections and attachable points initialised. A non-zero level on a known id only logs a
    /// warning. For an unknown id, a non-zero level names the source type to clone. An unknown id
    /// with level zero is logged and skipped.
    /// </summary>
    private void OnCubeInfoLoaded(Svelto.DataStructures.ReadOnlyDictionary<CubeTypeID, BuildableItemData> items) {
        foreach (System.Collections.Generic.KeyValuePair<CubeTypeID, BuildableItemData> entry in items) {
            if (cubeTypes.ContainsKey(entry.Key)) {
                PersistentCubeData cubeData = cubeTypes[entry.Key].cubeData;
                BuildableItemData item = entry.Value;
                cubeData.cloneOfCube = item.GetLevel();
                if (cubeData.cloneOfCube == 0u) {
                    ApplyItemData(cubeData, item, entry.Key);
                    cubeData.InitConnections();
                    cubeData.InitAttachablePoints();
                } else {
                    Utility.Console.LogWarning(ObfuscatedStrings.GetString(1517078111));
                }
            } else {
                BuildableItemData item = entry.Value;
                uint sourceId = item.GetLevel();
                if (sourceId != 0u) {
                    // The source must already be in cubeTypes and in items, or these indexers
                    // throw.
                    CubeTypeData source = cubeTypes[new CubeTypeID(sourceId)];
                    CubeTypeData clone = new CubeTypeData(source);
                    cubeTypes.Add(entry.Key, clone);
                    BuildableItemData sourceItem = items[new CubeTypeID(sourceId)];
                    // The source item's data is applied under the source's id, so a new descriptor
                    // group id is registered against the source type, not the clone.
                    ApplyItemData(clone.cubeData, sourceItem, new CubeTypeID(sourceId));
                    clone.cubeData.CloneFrom(source.cubeData);
                    // These fields are set after CloneFrom, so the clone keeps its own id,
                    // visibility, tutorial flag and name key instead of the source's values.
                    clone.cubeData.cubeType = entry.Key;
                    clone.cubeData.buildModeVisibility = item.GetVisibility();
                    clone.cubeData.greyOutInTutorial = item.GetIsRevealed();
                    clone.nameStrKey = item.GetLabel();
                    Utility.Console.Log(string.Concat(new object[]{ObfuscatedStrings.GetString(1517078998), entry.Key.ID, ObfuscatedStrings.GetString(1517078965), sourceId}));
                } else {
                    Utility.Console.LogWarning(ObfuscatedStrings.GetString(1517078953) + entry.Key);
                }
            }
        }
        // Set after the whole answer is processed, including when entries were skipped with
        // warnings.
        isReady = true;
    }
    /// <summary>
    /// Copies item fields onto persistent cube data. GetMass() is read as a bit mask: bit 0
    /// allowFire, bit 1 allowMove, bit 2 allowJump, bit 3 allowCrouch, bit 4 allowReload, bit 5
    /// allowSwap. For example, mass 5 (binary 101) enables allowFire and allowJump only.
    /// </summary>
    private void ApplyItemData(PersistentCubeData cubeData, BuildableItemData item, CubeTypeID cubeType) {
        cubeData.isIndestructible = item.GetIsBuildable();
        cubeData.alwaysUnlocked = item.GetIsLocked();
        cubeData.isALeagueBadge = item.GetIsDefault();
        cubeData.unlockingCube = (CubeTypeID)item.GetDurability();
        cubeData.confirmationFlags = new ConfirmationFlags();
        cubeData.confirmationFlags.allowFire = (item.GetMass() & 1u) != 0u;
        cubeData.confirmationFlags.allowMove = (item.GetMass() >> 1 & 1u) != 0u;
        cubeData.confirmationFlags.allowJump = (item.GetMass() >> 2 & 1u) != 0u;
        cubeData.confirmationFlags.allowCrouch = (item.GetMass() >> 3 & 1u) != 0u;
        cubeData.confirmationFlags.allowReload = (item.GetMass() >> 4 & 1u) != 0u;
        cubeData.confirmationFlags.allowSwap = (item.GetMass() >> 5 & 1u) != 0u;
        // An empty or null label leaves the existing description key in place rather than clearing
        // it.
        if (!string.IsNullOrEmpty(item.GetLabel())) {
            cubeData.descriptionStrKey = item.GetLabel();
        }
        cubeData.health = item.GetWidth();
        cubeData.shields = item.GetHeight();
        cubeData.cpuRating = item.GetId();
        cubeData.buildModeVisibility = item.GetVisibility();
        cubeData.greyOutInTutorial = item.GetIsRevealed();
        cubeData.protoniumCube = item.GetIsHidden();
        cubeData.isArmour = item.GetIsPowered();
        cubeData.level = item.GetCost();
        cubeData.displayStats = (System.Collections.Generic.IDictionary<string, object>)item.GetProperties();
        cubeData.itemDescriptor = item.GetDescriptor();
        // The first cube type registered for a descriptor's group id keeps it; later types with
        // the same group id do not replace it.
        if (cubeData.itemDescriptor != null && !cubeTypesByDescriptorHash.ContainsKey(EntityGroupMapper.GetGroupId(cubeData.itemDescriptor))) {
            cubeTypesByDescriptorHash.Add(EntityGroupMapper.GetGroupId(cubeData.itemDescriptor), cubeType);
        }
    }
    /// <summary>
    /// A linear scan over the id list that compares raw ID values. It needs SetCubeData to have run
    /// first so the list exists.
    /// </summary>
    public bool ContainsCubeTypeId(CubeTypeID cubeType) {
        for (int i = 0; i < GetCubeTypeIds().Count; i++) {
            CubeTypeID candidate = GetCubeTypeIds()[i];
            if (candidate.ID == cubeType.ID) {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Returns null for an unknown id instead of throwing, unlike the getters below.
    /// </summary>
    public CubeTypeData TryGetCubeTypeData(CubeTypeID cubeType) {
        if (!cubeTypes.ContainsKey(cubeType)) {
            return null;
        }
        return cubeTypes[cubeType];
    }
    public void ClearState() {
    }
    public BuildVisibility GetBuildModeVisibility(CubeTypeID cubeType) {
        return cubeTypes[cubeType].cubeData.buildModeVisibility;
    }
    public bool IsGreyedOutInTutorial(CubeTypeID cubeType) {
        return cubeTypes[cubeType].cubeData.greyOutInTutorial;
    }
    public uint GetCloneOfCube(CubeTypeID cubeType) {
        return cubeTypes[cubeType].cubeData.cloneOfCube;
    }
    public uint GetCpuRating(CubeTypeID cubeType) {
        return cubeTypes[cubeType].cubeData.cpuRating;
    }
    public bool IsIndestructible(uint cubeId) {
        return cubeTypes[(CubeTypeID)cubeId].cubeData.isIndestructible;
    }
    public ItemDescriptor GetItemDescriptor(CubeTypeID cubeType) {
        return cubeTypes[cubeType].cubeData.itemDescriptor;
    }
    /// <summary>
    /// Tries an exact prefab-name match first. Otherwise it takes the first regex match in the
    /// object name and parses it as an unsigned id. If there is no match, or the text does not
    /// parse, it returns CubeTypeID.None.
    /// </summary>
    public CubeTypeID FindCubeTypeIdFor(UnityEngine.GameObject gameObject) {
        CubeTypeID cubeType;
        if (cubeTypesByName.TryGetValue(gameObject.name, out cubeType)) {
            return cubeType;
        }
        uint id = 0u;
        System.Text.RegularExpressions.Match match = System.Text.RegularExpressions.Regex.Match(gameObject.name, ObfuscatedStrings.GetString(1517078906));
        if (match.Success && uint.TryParse(match.Value, out id)) {
            // A parsed id is returned even if it is not registered in cubeTypes.
            return new CubeTypeID(id);
        }
        return (CubeTypeID)CubeTypeID.None;
    }
    /// <summary>
    /// Maps a descriptor group id (see ApplyItemData) back to its cube type, then to that type's
    /// descriptor. Returns null when the hash was never registered.
    /// </summary>
    public ItemDescriptor GetItemDescriptorByHash(int hash) {
        CubeTypeID cubeType;
        if (!cubeTypesByDescriptorHash.TryGetValue(hash, out cubeType)) {
            return null;
        }
        CubeTypeData data = TryGetCubeTypeData(cubeType);
        return data.cubeData.itemDescriptor;
    }
}
/// <summary>
/// Calls Trigger on the injected timer when executed; Target must be injected before Execute.
/// </summary>
internal sealed class TriggerCommand : Svelto.Command.ICommand {
    private GameTimer target;
    public TriggerCommand() {
    }
    [Svelto.IoC.Inject]
    internal GameTimer Target {
        private get {
            return target;
        }
        set {
            target = value;
        }
    }
    public void Execute() {
        Target.Trigger();
    }
}
/// <summary>
/// Holds two ints and serializes each as one signed byte, so a round trip keeps only values from
/// -128 to 127. For example, 200 is written as byte 0xC8 and read back as -56.
/// </summary>
internal sealed class IntPairSerializable : SerializableBase {
    private int firstValue;
    private int secondValue;
    public IntPairSerializable(byte[] data) : base(data) {
    }
    public IntPairSerializable(int first, int second) {
        SetFirstValue(first);
        SetSecondValue(second);
    }
    public int GetFirstValue() {
        return firstValue;
    }
    private void SetFirstValue(int value) {
        firstValue = value;
    }
    public int GetSecondValue() {
        return secondValue;
    }
    private void SetSecondValue(int value) {
        secondValue = value;
    }
    public override byte[] Serialize() {
        using (System.IO.MemoryStream stream = new System.IO.MemoryStream()) {
            using (System.IO.BinaryWriter writer = new System.IO.BinaryWriter(stream)) {
                writer.Write((sbyte)GetFirstValue());
                writer.Write((sbyte)GetSecondValue());
                // ToArray is called inside the using block while the writer is still open, so the
                // two written bytes are already in the stream.
                return stream.ToArray();
            }
        }
    }
    public override void Deserialize(byte[] data) {
        using (System.IO.MemoryStream stream = new System.IO.MemoryStream(data)) {
            using (System.IO.BinaryReader reader = new System.IO.BinaryReader(stream)) {
                // Reads exactly two bytes in write order. A shorter array throws
                // EndOfStreamException.
                SetFirstValue((sbyte)reader.ReadByte());
                SetSecondValue((sbyte)reader.ReadByte());
            }
        }
    }
}
internal sealed class IntObserver2 : Svelto.Observer.IntraNamespace.Observer<int> {
    public IntObserver2(IntObservable observable) : base(observable) {
    }
}
/// <summary>
/// Answers synchronously from SessionCache.CubeDefinitions. SetAnswer must be called before
/// Execute, because Execute invokes answer.succeed directly.
/// </summary>
internal sealed class CubeTypeDataRequest : Svelto.ServiceLayer.IServiceRequest, Svelto.ServiceLayer.IAnswerOnComplete<Svelto.DataStructures.ReadOnlyDictionary<string, FeatureToggle>>, IServiceAnswerSource {
    private Svelto.ServiceLayer.IServiceAnswer<Svelto.DataStructures.ReadOnlyDictionary<string, FeatureToggle>> answer;
    public CubeTypeDataRequest() {
    }
    public void Execute() {
        // Throws instead of answering when the cached definitions are not initialised, so the
        // answer's failure callback is not used on this path.
        if (!SessionCache.CubeDefinitions.isInitialized) {
            throw new System.Exception(ObfuscatedStrings.GetString(1517088316));
        }
        answer.succeed.Invoke(SessionCache.CubeDefinitions);
    }
    public Svelto.ServiceLayer.IServiceRequest SetAnswer(Svelto.ServiceLayer.IServiceAnswer<Svelto.DataStructures.ReadOnlyDictionary<string, FeatureToggle>> serviceAnswer) {
        answer = serviceAnswer;
        return this;
    }
}
internal sealed class PlayerTargetSyncer {
    private TargetingService targets;
    private TargetLinkIndex weaponCatalog;
    private ActiveTargetChecker weapons;
    private TargetPool targetPool;
    public PlayerTargetSyncer() {
    }
    [Svelto.IoC.Inject]
    public TargetingService Targets {
        private get {
            return targets;
        }
        set {
            targets = value;
        }
    }
    [Svelto.IoC.Inject]
    public TargetLinkIndex WeaponCatalog {
        private get {
            return weaponCatalog;
        }
        set {
            weaponCatalog = value;
        }
    }
    [Svelto.IoC.Inject]
    public ActiveTargetChecker Weapons {
        private get {
            return weapons;
        }
        set {
            weapons = value;
        }
    }
    [Svelto.IoC.Inject]
    public TargetPool TargetPool {
        private get {
            return targetPool;
        }
        set {
            targetPool = value;
        }
    }
    /// <summary>
    /// The input layout is one byte for the player id, followed by NetworkSnapshot.Version() bytes
    /// of snapshot payload. Only active remote players are buffered; the local player and inactive
    /// ones are decoded and then dropped.
    /// </summary>
    public void ReadWeaponSnapshot(byte[] data) {
        using (System.IO.MemoryStream stream = new System.IO.MemoryStream(data)) {
            using (System.IO.BinaryReader reader = new System.IO.BinaryReader(stream)) {
                int playerId = reader.ReadByte();
                NetworkSnapshot snapshot = new NetworkSnapshot(reader.ReadBytes(NetworkSnapshot.Version()));
                PhysicsBodyState bodyState = new PhysicsBodyState();
                bodyState.Velocity = snapshot.Velocity;
                if (!Targets.IsMe(Simulation.Hardware.Weapons.TargetType.Player, playerId) && Weapons.IsActive(Simulation.Hardware.Weapons.TargetType.Player, playerId)) {
                    RigidbodySnapshots snapshots = new RigidbodySnapshots(1, bodyState);
                    RigidbodySnapshots.RigidbodySnapshot first = snapshots.Snapshots[0];
                    first.Position = snapshot.Pose.Position;
                    first.Rotation = snapshot.Pose.Rotation;
                    first.AngularVelocity = snapshot.Pose.AngularVelocity;
                    snapshots.Timestamp = snapshot.Duration;
                    // The target's secondary value from the link index selects which ring buffer
                    // in the pool holds this player's history.
                    int bufferIndex = WeaponCatalog.GetSecondaryValue(Simulation.Hardware.Weapons.TargetType.Player, playerId);
                    ObjectRingBuffer<RigidbodySnapshots> buffer = TargetPool.GetBuffer(bufferIndex);
                    int capacity = buffer.Capacity();
                    // Steps back one slot from the write index with wraparound. For example, with
                    // capacity 8 and write index 0, (0 - 1 + 8) % 8 = 7, the last slot.
                    int lastIndex = (buffer.WriteIndex() - 1 + capacity) % capacity;
                    RigidbodySnapshots last = buffer.Get(lastIndex);
                    // Appends only snapshots newer than the latest stored one, so late or repeated
                    // packets are dropped. A negative stored timestamp also allows the append.
                    if (snapshot.Duration > last.Timestamp || last.Timestamp < 0f) {
                        buffer.Add(snapshots);
                    }
                }
            }
        }
    }
}
internal sealed class TimeSource : ITimeSource {
    public TimeSource() {
    }
    /// <summary>
    /// Ignores the given time; GetTime always reports Unity's scaled game time.
    /// </summary>
    public void SetTime(float time) {
    }
    public float GetTime() {
        return UnityEngine.Time.time;
    }
}
internal sealed class ForgeActionHolder {
    public Mothership.Forge.ForgeActionType ForgeAction;
    public ForgeActionHolder() {
    }
}
internal sealed class IdentifierWrapper {
    private int identifier;
    public IdentifierWrapper(int identifier) {
        this.identifier = identifier;
    }
    public int GetIdentifier() {
        return identifier;
    }
}
internal sealed class PlatoonMemberLeftHandler : SocialEventMessageBase<string, LobbyPlayer.PlayerReadyState>, IEventListener, IEventHandler<string, LobbyPlayer.PlayerReadyState>, IPhotonHandler {
    public PlatoonMemberLeftHandler() {
    }
    public override SocialServiceLayer.Photon.SocialEventCode GetSocialEventCode() {
        return SocialServiceLayer.Photon.SocialEventCode.PlatoonMemberLeft;
    }
    /// <summary>
    /// Parameter key 1 carries the leaving member's name. Events for names not in the cached roster
    /// are ignored.
    /// </summary>
    protected override void OnEventReceived(ExitGames.Client.Photon.EventData eventData) {
        string memberName = (string)eventData.Parameters[(byte)1];
        if (!SocialCache.squadRoster.HasMember(memberName)) {
            return;
        }
        // Stays Invited if no member with that name is found in the array.
        LobbyPlayer.PlayerReadyState readyState = LobbyPlayer.PlayerReadyState.Invited;
        for (int i = 0; i < SocialCache.squadRoster.Members().Length; i++) {
            LobbyPlayer member = SocialCache.squadRoster.Members()[i];
            if (member.Name == memberName) {
                readyState = member.ReadyState;
                break;
            }
        }
        // With more than two members only the leaver is removed. Otherwise the roster is replaced
        // by a new empty one, so a two-member squad is dissolved when one member leaves.
        if (SocialCache.squadRoster.MemberCount() > 2) {
            SocialCache.squadRoster.RemoveMember(memberName);
        } else {
            SocialCache.squadRoster = new SquadRoster();
        }
        // The ready state was captured before removal, so listeners receive the leaver's last
        // known state.
        RaiseEvent(memberName, readyState);
        // Subscribers receive Clone() of the roster after the change above.
        GlobalEventHub.Instance().Publish<LoadoutChangedEvent, SquadRoster>((SquadRoster)SocialCache.squadRoster.Clone());
    }
}
internal sealed class CharacterInputComponent2 : Svelto.ES.Legacy.IComponent, ICharacterInputListener, IEditingHandler {
    /// <summary>
    /// Static, so the movement pulse is sent at most once across every instance until the flag is
    /// reset, and it is never reset here.
    /// </summary>
    private static bool hasReportedMovement;
    public CharacterInputComponent2() {
    }
    public void HandleCharacterInput(CharacterInputArgs input) {
        if (!hasReportedMovement) {
            if (input[CharacterInputAxis.VERTICAL] != 0f || input[CharacterInputAxis.HORIZONTAL] != 0f) {
                Telemetry.LogThrottledPulse();
                hasReportedMovement = true;
            }
        }
    }
    public void ResetInput() {
    }
}
internal sealed class WeaponTargetState {
    public int primaryIndex;
    public int secondaryIndex;
    public int tertiaryIndex;
    public bool isBlocked;
    public bool isVisible;
    public bool isLocked;
    public Simulation.Hardware.Weapons.TargetType targetType;
    public Svelto.DataStructures.FasterList<Block> primaryHits;
    public Svelto.DataStructures.FasterList<Block> secondaryHits;
    public CubeWorld weaponState;
    public UnityEngine.Rigidbody body;
    public WeaponTargetState() {
    }
    /// <summary>
    /// Sets the three indices to -1, clears the flags and references, and sets the target type back
    /// to Environment.
    /// </summary>
    public void Reset() {
        primaryIndex = -1;
        secondaryIndex = -1;
        tertiaryIndex = -1;
        isBlocked = false;
        isVisible = false;
        isLocked = false;
        targetType = Simulation.Hardware.Weapons.TargetType.Environment;
        primaryHits = null;
        secondaryHits = null;
        weaponState = null;
        body = null;
    }
}
/// <summary>
/// Subscribes UpdateDiminishingReturns to each added node's entity event and removes it when the
/// node is removed. Delegate equality for the same method and target lets the -= match the earlier
/// +=.
/// </summary>
internal sealed class DiminishingReturnsEngine2 : Svelto.ECS.SingleNodeEngine<MinimapNode>, Svelto.ECS.IEngine, Svelto.ECS.IQueryableNodeEngine {
    private Svelto.ECS.IEngineNodeDB nodesDatabase;
    public DiminishingReturnsEngine2() {
    }
    protected override void Add(MinimapNode node) {
        node.Entity.updateDiminishingReturnsValue.subscribers += new System.Action<CombatEntity, GridPoint>(UpdateDiminishingReturns);
    }
    protected override void Remove(MinimapNode node) {
        node.Entity.updateDiminishingReturnsValue.subscribers -= new System.Action<CombatEntity, GridPoint>(UpdateDiminishingReturns);
    }
    /// <summary>
    /// The point's X selects the node, Z selects the stat slot, and Y is the stack count. Stacks up
    /// to startCount count fully. Between startCount and endCount the factor falls linearly from
    /// startFactor to endFactor, and the trapezoid area is added. Beyond endCount each stack adds
    /// endFactor. The total divided by the count gives the stored average. With start 2, end 6,
    /// factors 1 and 0.5: count 4 gives 2 + 1.75 = 3.75, so 0.9375; count 8 gives 2 + 3 + 1 = 6, so
    /// 0.75.
    /// </summary>
    private void UpdateDiminishingReturns(CombatEntity entity, GridPoint point) {
        MinimapNode node;
        if (GetNodesDB().QueryNode<MinimapNode>(point.GetX(), out node)) {
            WeaponStats stats = node.Renderer.parameters[point.GetZ()];
            int count = point.GetY();
            int startCount = stats.StartCount;
            int endCount = stats.EndCount;
            float startFactor = stats.StartFactor;
            float endFactor = stats.EndFactor;
            float total = 0f;
            if (count > startCount) {
                total += startCount;
                int range = endCount - startCount;
                if (count > endCount) {
                    // The full ramp from startCount to endCount, computed as the area under a
                    // linear fall from startFactor to endFactor.
                    total += range * (startFactor - endFactor) * 0.5f + range * endFactor;
                    int excess = count - endCount;
                    total += excess * endFactor;
                } else {
                    int stepsIn = count - startCount;
                    float progress = (float)stepsIn / (float)range;
                    // The factor reached after stepsIn stacks into the ramp; the next line adds
                    // the area of the partial ramp up to that point.
                    float currentFactor = startFactor - progress * (startFactor - endFactor);
                    total += stepsIn * (startFactor - currentFactor) * 0.5f + stepsIn * currentFactor;
                }
            } else {
                total += count;
            }
            entity.diminishingReturnsValue[point.GetZ()] = total / count;
        }
    }
    private Svelto.ECS.IEngineNodeDB GetNodesDB() {
        return nodesDatabase;
    }
    /// <summary>
    /// The node database is set through this property and read back only through GetNodesDB.
    /// </summary>
    public Svelto.ECS.IEngineNodeDB nodesDB {
        set {
            nodesDatabase = value;
        }
    }
}
internal sealed class CubeNode2 : Svelto.ECS.NodeWithID {
    public DamageStats armourData;
    public ShieldData2 typeData;
    public ActorInput healthData;
    public ConnectionData connectionData;
    public AttachmentData attachmentData;
    public ActorStats moduleData;
    public CubeNode2() {
    }
}
