/*
 * Holds several small, independent simulation and UI types. BindingModuleBase records
 * interface-to-implementation pairs and later builds one listener instance for each pair.
 * DispatchDataCommand and StatAccumulateCommand follow an inject-then-execute pattern: services
 * arrive through properties marked Inject, a payload through Inject(object), and Execute then acts
 * on them. ClanInfoRefreshTicker chains two service requests on a timer and then notifies its
 * listeners. CrateDataReader decodes a fixed binary layout into crate records.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Loot;
using Simulation.Hardware.Weapons;
using Simulation.SinglePlayer;
using SocialServiceLayer;
using SocialServiceLayer.Photon;
using Svelto.Command;
using Svelto.ECS;
using Svelto.IoC;
using Svelto.ServiceLayer;
using Svelto.Ticker;
using UnityEngine;

internal sealed class ComponentNode : NodeWithID
{
    public PhysicsView                          PhysicsViewRef;
    public ModelView                            ModelViewRef;
    public ControlState                         SoundBankRef;
    public ChunkState                           ChunkStateRef;
    public MeshProvider                         MeshProviderRef;
}

internal abstract class BindingModuleBase : BindingModuleBase2
{
    /// <summary>
    /// Keyed by interface type. Dictionary.Add throws ArgumentException on a duplicate key, so each
    /// interface can be bound only once per module.
    /// </summary>
    readonly Dictionary<Type, Type> _implementationReplacements = new Dictionary<Type, Type>();

    /// <summary>
    /// Builds new instances on every call, using each implementation's parameterless constructor.
    /// Pairs whose implementation is not an IEventListener are logged and skipped instead of
    /// thrown, so the result can hold fewer entries than there are bindings.
    /// </summary>
    public Dictionary<Type, IEventListener> CreateInstances()
    {
        Dictionary<Type, IEventListener> result = new Dictionary<Type, IEventListener>(_implementationReplacements.Count);
        Dictionary<Type, Type>.Enumerator it = _implementationReplacements.GetEnumerator();
        while (it.MoveNext())
        {
            KeyValuePair<Type, Type> current = it.Current;
            // Needed because the two handler-based AddBinding overloads only require
            // IEventHandler3 or IEventHandler, not IEventListener.
            if (typeof(IEventListener).IsAssignableFrom(current.Value))
            {
                object service = Activator.CreateInstance(current.Value);
                result.Add(current.Key, (IEventListener)service);
            }
            else
            {
                Utility.Console.LogError(string.Format(ObfuscatedStrings.GetString(1517058811), current.Value), true);
            }
        }

        return result;
    }

    /// <summary>
    /// The new() constraint guarantees that Activator.CreateInstance in CreateInstances can
    /// construct the stored type.
    /// </summary>
    protected void AddBinding<TInterface, TImplementation, TDependency>()
        where TInterface : IEventHandler3<TDependency>
        where TImplementation : TInterface, new()
    {
        _implementationReplacements.Add(typeof(TInterface), typeof(TImplementation));
    }

    protected void AddBinding<TInterface, TImplementation, TDependency1, TDependency2>()
        where TInterface : IEventHandler<TDependency1, TDependency2>
        where TImplementation : TInterface, new()
    {
        _implementationReplacements.Add(typeof(TInterface), typeof(TImplementation));
    }

    protected void AddBinding<TInterface, TImplementation>()
        where TInterface : IEventListener
        where TImplementation : TInterface, new()
    {
        _implementationReplacements.Add(typeof(TInterface), typeof(TImplementation));
    }
}

internal sealed class IntObserver : Svelto.Observer.IntraNamespace.Observer<int>
{
    public IntObserver(ObserverHost factory) : base(factory)
    {
    }
}

internal abstract class SocialEventMessageBase<T0, T1> : EventMessageBase<T0, T1>
{
    public abstract SocialEventCode GetSocialEventCode();

    public override int GetPriority()
    {
        // Priority is the social event code truncated to a byte, so only its low eight bits count:
        // an underlying value of 260 would give priority 4.
        return (byte) GetSocialEventCode();
    }
}

internal sealed class TargetingState
{
    public bool isFiring;
    public bool isReloading;
    public bool isAiming;
    public bool isSprinting;
    public bool isCrouching;
    public bool isJumping;
    public bool isDead;
    public bool isVisible;
    public int ShotCount;
    public Vector3 AimPoint;
    public Vector3 AimDirection;
    public float Spread;
    public float Damage;
    public float Energy;
    public Vector3 Velocity;
    public bool HasTarget;
    public Vector3 TargetPosition;
    /// <summary>
    /// Defaults to 1, so GetEnergyRatio returns Energy unchanged until a maximum is set.
    /// </summary>
    public float MaxEnergy = 1f;

    public float GetEnergyRatio()
    {
        // Float division; a MaxEnergy of 0 yields infinity or NaN rather than an exception.
        return Energy / MaxEnergy;
    }
}

internal sealed class DispatchDataCommand : ICommand, Svelto.Command.Dispatcher.IInjectableCommand, IInjectableCommand<object>
{
    ActionPayload _data;
    CubeEditService _service;

    [Inject]
    internal CubeEditService Service
    {
        private get { return _service; }
        set { _service = value; }
    }

    public ICommand Inject(object d)
    {
        // The as-cast turns any payload that is not an ActionPayload into null, which makes
        // Execute throw a NullReferenceException.
        _data = d as ActionPayload;

        return this;
    }

    /// <summary>
    /// Relies on Service having been injected and Inject having been called first.
    /// </summary>
    public void Execute()
    {
        Service.ApplyAction(_data.GetTarget(), _data.GetAction());
    }
}

/// <summary>
/// While enabled, every 600 seconds of accumulated tick time it requests the clan info. A non-null
/// answer triggers a clan name request, and when that succeeds each stored listener reloads its
/// headers.
/// </summary>
internal sealed class ClanInfoRefreshTicker : ITickable, ITickableBase, IClanRefresher
{
    private float time;
    private bool playerRegistered;
    private ServiceContainer _builder;

    List<RequestHandlerBase> _aCKListeners = new List<RequestHandlerBase>();

    [Inject]
    internal ServiceContainer ServiceFactory
    {
        private get { return _builder;}
        set { _builder = value; }
    }


    public void SetEntries(List<RequestHandlerBase> list)
    {
        // Copies the list, so later changes to the caller's list do not affect which listeners are
        // called.
        _aCKListeners = new List<RequestHandlerBase>(list);
    }

    public void EnableRefresh()
    {
        // Resetting the timer means a full 600 seconds passes before the first check after
        // enabling.
        this.time = 0f;
        this.playerRegistered = true;
    }

    public void DisableRefresh()
    {
        this.time = 0f;
        this.playerRegistered = false;
    }

    public void Tick(float delta)
    {
        // Time keeps accumulating while disabled, but both toggles reset it. At 0.016 s per tick,
        // a check fires after about 37,500 ticks.
        this.time += delta;
        if (this.time > 600f && this.playerRegistered == true)
        {
            // Resetting to zero discards any overshoot past 600, so intervals never get shorter.
            this.time = 0f;
            CheckClanStatus();
        }
    }

    void CheckClanStatus()
    {
        ClanInfoRequest6 service = ((IServiceRequestFactory)ServiceFactory).Create<ClanInfoRequest6>();

        service.SetAnswer(new ServiceAnswer<ClanInfo>(ProcessResponse, (a) =>
        {
            Utility.Console.Log(ObfuscatedStrings.GetString(1517034843));
        })).Execute();
    }

    void CallAckListeners()
    {
        foreach (RequestHandlerBase ackListener in _aCKListeners)
        {
            ackListener.LoadHeaders(() =>
            {
                Utility.Console.Log(ObfuscatedStrings.GetString(1517034806));
            }, ackTriggeredFailCallback);
        }
    }

    void ProcessResponse(ClanInfo clanInfo)
    {
        // A null answer ends the chain silently, and no listeners are called.
        if (clanInfo != null)
        {
            ClanNameRequest clanDetailsServiceRequest = ((IServiceRequestFactory)ServiceFactory).Create<ClanNameRequest>();

            clanDetailsServiceRequest.Inject(clanInfo.ClanName);

            clanDetailsServiceRequest.SetAnswer(new ServiceAnswer<NameIndexMap>(OnClanMembersReceived, GetClanMembersFailCallback)).Execute();
        }
    }

    /// <summary>
    /// Static because it only logs; a failed header load does not stop the loop over the remaining
    /// listeners.
    /// </summary>
    static void ackTriggeredFailCallback(ServiceBehaviour failure)
    {
        Utility.Console.Log(ObfuscatedStrings.GetString(1517034778));
    }

    void OnClanMembersReceived(NameIndexMap members)
    {
        CallAckListeners();
    }

    static void GetClanMembersFailCallback(ServiceBehaviour failure)
    {
        Utility.Console.Log(ObfuscatedStrings.GetString(1517034703));
    }

}

/// <summary>
/// A modal, non-persistent pop-up screen with the top bar off screen and keyboard shortcuts
/// blocked. Showing and hiding are delegated to the injected ReviewRequestPresenter.
/// </summary>
internal sealed class GenericPopUpScreen : Svelto.ES.Legacy.IComponent, IGuiScreenView
{
    private GameSessionState _popUpService;
    private ReviewRequestPresenter _popUpController;

    bool IGuiScreenView.IsPersistent()
    {
        return false;
    }

    [Inject]
    public GameSessionState PopUpService
    {
        private get { return _popUpService; }
        set { _popUpService = value; }
    }

    [Inject]
    public ReviewRequestPresenter PopUpController
    {
        private get { return _popUpController; }
        set { _popUpController = value; }
    }

    public GuiScreens GetScreenType()
    {
        return GuiScreens.GenericPopUp;
    }

    public TopBarStyle GetTopBarStyle()
    {
        return TopBarStyle.OffScreen;
    }

    public ShortCutMode GetShortCutMode()
    {
        return ShortCutMode.NoKeyboardInputAllowed;
    }

    public bool IsModal()
    {
        return true;
    }

    public bool IsTransparent()
    {
        return false;
    }

    public void SetVisible(bool hideStatusBar)
    {
        // not used
    }

    public ScreenLayer GetLayer()
    {
        return ScreenLayer.Default;
    }

    public ScreenOpenResult Show()
    {
        PopUpController.ShowReview();

        return ScreenOpenResult.Success;
    }

    public bool Hide()
    {
        PopUpController.HideReview();
        return true;
    }

    public bool IsActive()
    {
        // Returns false before injection instead of throwing, so the screen can be queried early.
        if (PopUpController == null)
        {
            return false;
        }
        return PopUpController.IsShown();
    }
}

internal sealed class TargetingData
{
    public int TargetId;
    public Byte3 Position;
    public Vector3 Direction;
    public bool canHitAir;
    public bool canHitGround;
    public bool isLocked;
    public bool isVisible;
    public bool isValid;
    public bool isFriendly;
    public TargetType TargetKind;
    public float Range;

    /// <summary>
    /// Overwrites every field, which lets one instance be reused for a new target.
    /// </summary>
    public void Initialize(int targetId, Byte3 position, Vector3 direction, bool canHitAir, bool canHitGround, bool isLocked, bool isVisible, bool isValid, bool isFriendly, TargetType targetKind, float range)
    {
        TargetId = targetId;
        Position = position;
        Direction = direction;
        this.canHitAir = canHitAir;
        this.canHitGround = canHitGround;
        this.isLocked = isLocked;
        this.isVisible = isVisible;
        this.isValid = isValid;
        this.isFriendly = isFriendly;
        TargetKind = targetKind;
        Range = range;
    }
}

internal sealed class ShotCounters
{
    public int Total;
    public int Hits;
    public int Misses;
}

/// <summary>
/// Sums cube CPU ratings weighted by count for each player and adds the total to that player's
/// stat, using the stat id chosen by a subclass.
/// </summary>
internal abstract class StatAccumulateCommand : ICommand, Svelto.Command.Dispatcher.IInjectableCommand, IInjectableCommand<object>
{
    private NestedUintMap _data;
    private IStatsService _statService;
    private ConfigProvider _cubeValueService;
    private InGameStatId _statId;

    protected abstract void Configure();

    public StatAccumulateCommand()
    {
        // Configure runs from the base constructor, before any subclass constructor body and
        // before injection. It must therefore only call SetStatId and must not touch services or
        // subclass fields.
        Configure();
    }

    [Inject]
    public IStatsService StatService
    {
        private get { return _statService; }
        set { _statService = value; }
    }

    [Inject]
    public ConfigProvider CubeValueService
    {
        private get { return _cubeValueService; }
        set { _cubeValueService = value; }
    }

    public ICommand Inject(object d)
    {
        _data = d as NestedUintMap;
        return this;
    }

    /// <summary>
    /// Inject must be called first. For example, cubes rated 10 x3 and 5 x2 give 30 + 10 = 40. The
    /// product is computed as uint and cast to int, and the arithmetic is unchecked.
    /// </summary>
    public void Execute()
    {
        foreach (KeyValuePair<int, Dictionary<uint, uint>> entry in _data.Entries())
        {
            int playerId = entry.Key;
            int total = 0;
            foreach (KeyValuePair<uint, uint> cube in entry.Value)
            {
                uint cubeValue = CubeValueService.GetCpuRating(new CubeTypeID(cube.Key));
                total += (int)(cubeValue * cube.Value);
            }
            StatService.AddStat(playerId, GetStatId(), total);
        }
    }

    protected InGameStatId GetStatId()
    {
        return _statId;
    }

    protected void SetStatId(InGameStatId statId)
    {
        _statId = statId;
    }
}

/// <summary>
/// Layout: an Int16 crate count, then for each crate a name, a category byte, a source byte, a
/// bool, a byte count of (Int32 key, string) text pairs, and two byte-counted cube lists of (UInt32
/// id, UInt16 amount, rarity byte). Strings use BinaryReader's length-prefixed UTF-8 format.
/// Truncated data throws EndOfStreamException, and a negative crate count throws when the list is
/// created.
/// </summary>
internal sealed class CrateDataReader
{
    public static List<CrateData> ReadCrates(byte[] data)
    {
        using (MemoryStream stream = new MemoryStream(data))
        using (BinaryReader reader = new BinaryReader(stream))
        {
            short crateCount = reader.ReadInt16();
            List<CrateData> crates = new List<CrateData>(crateCount);
            for (int i = 0; i < crateCount; i++)
            {
                string crateName = reader.ReadString();
                CrateCategory category = (CrateCategory)reader.ReadByte();
                CrateSource source = (CrateSource)reader.ReadByte();
                bool flag = reader.ReadBoolean();
                int textCount = reader.ReadByte();
                Dictionary<int, string> texts = new Dictionary<int, string>();
                for (int j = 0; j < textCount; j++)
                {
                    int key = reader.ReadInt32();
                    string text = reader.ReadString();
                    // The indexer overwrites, so a repeated key keeps the last text read.
                    texts[key] = text;
                }
                CrateData crate = new CrateData(crateName, category, source, flag, texts);

                byte cubeCount = reader.ReadByte();
                for (int j = 0; j < cubeCount; j++)
                {
                    uint cubeId = reader.ReadUInt32();
                    ushort amount = reader.ReadUInt16();
                    CubeRarity rarity = (CubeRarity)reader.ReadByte();
                    // First cube list, added with the final flag false.
                    crate.AddCube(cubeId, amount, rarity, false);
                }

                // The count is reused for the second list, whose cubes are added with the flag
                // true.
                cubeCount = reader.ReadByte();
                for (int j = 0; j < cubeCount; j++)
                {
                    uint cubeId = reader.ReadUInt32();
                    ushort amount = reader.ReadUInt16();
                    CubeRarity rarity = (CubeRarity)reader.ReadByte();
                    crate.AddCube(cubeId, amount, rarity, true);
                }

                crates.Add(crate);
            }
            return crates;
        }
    }
}

internal sealed class AIBotIdData : IAIBotIdDataComponent
{
    private int _playerId;
    private int _teamId;
    private int _machineId;

    public AIBotIdData(int playerId, int teamId, int machineId)
    {
        _playerId = playerId;
        _teamId = teamId;
        _machineId = machineId;
    }

    /// <summary>
    /// playerId and teamId are explicit interface members, reachable only through
    /// IAIBotIdDataComponent, while machineId is public on the class.
    /// </summary>
    int IAIBotIdDataComponent.playerId
    {
        get { return _playerId; }
    }

    int IAIBotIdDataComponent.teamId
    {
        get { return _teamId; }
    }

    public int machineId
    {
        get { return _machineId; }
    }
}
