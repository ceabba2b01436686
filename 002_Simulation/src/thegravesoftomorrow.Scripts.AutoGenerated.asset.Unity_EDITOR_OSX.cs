/*
 * Holds client services for audio settings, a settings screen, entity descriptors and a crafting
 * basket. CubeInventory3 does the most: it keeps a count per cube type, rebuilds per-rarity cost
 * and CPU totals after each change, and runs a craft flow that shows a loading screen, reloads
 * cube data, checks each count against what is available, sends a craft request and applies the
 * returned ownership counts. AudioSettings reads four values from PlayerPrefs when injected,
 * changes them in Apply and writes them back only in Save. Listener delegates start as empty
 * delegates, so they are called without null checks, and their add and remove methods lock on the
 * instance.
 */
#pragma warning disable 0109
using System;

internal sealed class MovementSnapshot : VoxelChunkData
{
    public UnityEngine.Vector3 origin;
    public UnityEngine.Vector3 destination;

    public void InitializeSnapshot(UnityEngine.Vector3 position, UnityEngine.Vector3 rotation, Byte3 known_DecryptedIndex, int known_ObjectID, bool known_IsDestroyed, bool known_IsHit, UnityEngine.Vector3 known_HitPosition, int HitObjectID, Byte3 known_DecryptedHitResult, System.Collections.Generic.List<HitTarget> knownPreviousObjectData, System.Collections.Generic.List<HitTarget> knownObjectData, float knownDistanceMultiplier)
    {
        // Passes every argument except the first two to the base Initialize before storing the two
        // vectors.
        Initialize(known_DecryptedIndex, known_ObjectID, known_IsDestroyed, known_IsHit, known_HitPosition, HitObjectID, known_DecryptedHitResult, knownPreviousObjectData, knownObjectData, knownDistanceMultiplier);
        
        origin = position;
        // The argument named rotation is stored as the destination vector.
        destination = rotation;
    }
}

internal sealed class AudioSettings : IInjectionListener
{
    private float _musicVolumeSFX;
    private float _musicVolumeFanfare;
    private bool _sfxMuted;
    private bool _musicMuted;

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public void AddChangeListener(System.Action<float, float, bool> action)
    {
        this._onAudioSettingsChanged += action;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public void RemoveChangeListener(System.Action<float, float, bool> action)
    {
        this._onAudioSettingsChanged -= action;
    }

    /// <summary>
    /// Starting with an empty delegate lets Apply invoke it even when nobody has subscribed.
    /// </summary>
    private System.Action<float, float, bool> _onAudioSettingsChanged = delegate(float sfx, float fanfare, bool really) {};

    // Svelto.Context.IWaitForFrameworkInitialization
    void IInjectionListener.OnDependenciesInjected()
    {
        // Both volumes fall back to 0.5 when their key has never been saved.
        this._musicVolumeSFX = UnityEngine.PlayerPrefs.GetFloat(ObfuscatedStrings.GetString(1517048537), 0.5f);
        this._musicVolumeFanfare = UnityEngine.PlayerPrefs.GetFloat(ObfuscatedStrings.GetString(1517048519), 0.5f);

        // The flags are read only when their key exists, so an unsaved flag stays false; a stored
        // value other than 1 also reads as false.
        if (UnityEngine.PlayerPrefs.HasKey(ObfuscatedStrings.GetString(1517048493)))
        {
            this._sfxMuted = UnityEngine.PlayerPrefs.GetInt(ObfuscatedStrings.GetString(1517048493)) == 1;
        }

        if (UnityEngine.PlayerPrefs.HasKey(ObfuscatedStrings.GetString(1517048472)))
        {
            this._musicMuted = UnityEngine.PlayerPrefs.GetInt(ObfuscatedStrings.GetString(1517048472)) == 1;
        }    
    }

    public float GetMusicVolume()
    {
        return this._musicVolumeSFX;
    }

    public float GetSfxVolume()
    {
        // Returns the second stored volume, the one loaded from and saved under the second float
        // key.
        return this._musicVolumeFanfare;
    }

    public bool GetSubtitlesEnabled()
    {
        // Returns the flag stored under the first int key, the same one Apply passes to listeners.
        return this._sfxMuted;
    }

    public bool GetHapticsEnabled()
    {
        // Returns the flag stored under the second int key, which listeners never receive.
        return this._musicMuted;
    }

    public void Apply(float newSFXVolume, float newFanfareVolume, bool newSFXMuted, bool newMusicMuted)
    {
        this._musicVolumeSFX = newSFXVolume;
        this._musicVolumeFanfare = newFanfareVolume;
        this._sfxMuted = newSFXMuted;
        this._musicMuted = newMusicMuted;	
        // Listeners get both volumes and the first flag only; a change to the second flag reaches
        // no listener.
        this._onAudioSettingsChanged(this._musicVolumeSFX, this._musicVolumeFanfare, this._sfxMuted);
    }

    public void Save()
    {
        // Nothing persists until Save runs, so values given to Apply alone are lost at restart;
        // the flags are written as 1 or 0 to match how they are read.
        UnityEngine.PlayerPrefs.SetFloat(ObfuscatedStrings.GetString(1517048537), this._musicVolumeSFX);
        UnityEngine.PlayerPrefs.SetFloat(ObfuscatedStrings.GetString(1517048519), this._musicVolumeFanfare);
        UnityEngine.PlayerPrefs.SetInt(ObfuscatedStrings.GetString(1517048493), this._sfxMuted ? 1 : 0);
        UnityEngine.PlayerPrefs.SetInt(ObfuscatedStrings.GetString(1517048472), this._musicMuted ? 1 : 0);		
    }
}

internal sealed class SettingsScreenPresenter : Svelto.ES.Legacy.IComponent, IGuiScreenView
{
    /// <summary>
    /// Show and Hide use this field without a null check, while IsActive returns false when it is
    /// null.
    /// </summary>
    public Mothership.SettingsScreen settingsScreen;

    private System.Action TopBarUpdated = delegate {};

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public void AddShownListener(System.Action action)
    {
        this.TopBarUpdated += action;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public void RemoveShownListener(System.Action action)
    {
        this.TopBarUpdated -= action;
    }

    // ScreenComponent
    [System.Runtime.CompilerServices.SpecialName]
    public GuiScreens GetScreenType()
    {
        return GuiScreens.SettingsScreen;
    }

    // ScreenComponent
    [System.Runtime.CompilerServices.SpecialName]
    public TopBarStyle GetTopBarStyle()
    {
        return TopBarStyle.OffScreen;
    }

    // ScreenComponent
    [System.Runtime.CompilerServices.SpecialName]
    public ShortCutMode GetShortCutMode()
    {
        return ShortCutMode.OnlyEsc;
    }

    // ScreenComponent
    [System.Runtime.CompilerServices.SpecialName]
    public bool IsFullScreen()
    {
        return true;
    }

    // ScreenComponent
    [System.Runtime.CompilerServices.SpecialName]
    public bool HasBackground()
    {
        return false;
    }

    // ScreenComponent
    public void OnPauseChanged(bool value)
    {}

    // ScreenComponent
    [System.Runtime.CompilerServices.SpecialName]
    public bool IsModal()
    {
        return false;
    }

    // ScreenComponent
    [System.Runtime.CompilerServices.SpecialName]
    public ScreenLayer GetLayer()
    {
        return ScreenLayer.None;
    }

    public ScreenOpenResult Show()
    {
        settingsScreen.Show();
        // Listeners added through AddShownListener fire after the screen's own Show call, on every
        // Show.
        this.TopBarUpdated();

        return ScreenOpenResult.Success;
    }

    public bool Hide()
    {
        settingsScreen.Hide();

        return true;
    }

    public bool IsActive()
    {
        if(settingsScreen == null)
        {
            return false;
        }

        return settingsScreen.IsActive();
    }
}

internal sealed class ConfigEntityDescriptor : Svelto.ECS.EntityDescriptor
{
    /// <summary>
    /// Built once by the static constructor and shared by every instance, which adds its own
    /// extraNodes to it.
    /// </summary>
    private static readonly Svelto.ECS.INodeBuilder[] _nodesToBuild;

    public ConfigEntityDescriptor(params object[] extraNodes) : base(_nodesToBuild, extraNodes)
    {}

    static ConfigEntityDescriptor()
    {
        // Each config entity gets one AIBotNameNode plus whatever extra nodes the caller passes.
        _nodesToBuild = new Svelto.ECS.INodeBuilder[]
        {
            new Svelto.ECS.NodeBuilder<AIBotNameNode>()
        };
    }
}

internal sealed class CubeInventory3 : IInjectionListener
{
    /// <summary>
    /// Maps each cube type to its queued count; entries reaching 0 are removed, so a missing key
    /// means a count of 0.
    /// </summary>
    System.Collections.Generic.Dictionary<CubeTypeID, uint> _itemDic = new System.Collections.Generic.Dictionary<CubeTypeID, uint>();
    /// <summary>
    /// Loading screen instance while a craft is in progress, null otherwise.
    /// </summary>
    UnityEngine.GameObject _craftingScreen;
    /// <summary>
    /// Completion callback stored by Craft and invoked when the flow ends by a failed check or by
    /// success; it has no empty default.
    /// </summary>
    System.Action OnCraftingRequestStarted;

    /// <summary>
    /// Per-rarity sums sized by the number of CubeRarity values and indexed by (int)rarity, so the
    /// enum values must run from 0 without gaps.
    /// </summary>
    long[] _totalPowerLevelForItemRarity = new long[System.Enum.GetValues(typeof(Loot.CubeRarity)).Length];
    long[] _totalCPURatingForItemRarity = new long[System.Enum.GetValues(typeof(Loot.CubeRarity)).Length];

    /// <summary>
    /// Submit fires this with the item count and cost total, RequestEmpty fires the next one,
    /// TryAddCubes fires OnCraftingDicFull and Refresh fires OnEmptyReset.
    /// </summary>
    System.Action<uint, long> OnCraftingRequestStatus = delegate {};
    System.Action OnCraftingRequestStatusFail = delegate {};
    System.Action OnCraftingDicFull = delegate {};
    System.Action OnEmptyReset = delegate {};

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public void AddCountListener(System.Action<uint, long> action)
    {
        this.OnCraftingRequestStatus += action;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public void RemoveCountListener(System.Action<uint, long> action)
    {
        this.OnCraftingRequestStatus -= action;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public void AddEmptyListener(System.Action action)
    {
        this.OnCraftingRequestStatusFail += action;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public void RemoveEmptyListener(System.Action action)
    {
        this.OnCraftingRequestStatusFail -= action;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public void AddInsufficientListener(System.Action action)
    {
        this.OnCraftingDicFull += action;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public void RemoveInsufficientListener(System.Action action)
    {
        this.OnCraftingDicFull -= action;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public void AddRefreshListener(System.Action action)
    {
        this.OnEmptyReset += action;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public void RemoveRefreshListener(System.Action action)
    {
        this.OnEmptyReset -= action;
    }

    // Svelto.Context.IWaitForFrameworkInitialization
    void IInjectionListener.OnDependenciesInjected()
    {
        // CubeService reports new available amounts here, so the basket never keeps more of a type
        // than is still available.
        this.CubeService.AddCountListener(new System.Action<CubeTypeID, uint>(this._onAmountUpdate));

        for(int i = 0; i < this._totalPowerLevelForItemRarity.Length; ++i)
        {
            this._totalPowerLevelForItemRarity[i] = 0;
            this._totalCPURatingForItemRarity[i] = 0;
        }
    }

    [Svelto.IoC.Inject]
    internal ConfigProvider CubeCatalog { private get; set; }

    [Svelto.IoC.Inject]
    internal ICubeDataSource CubeDataSource { private get; set; }

    [Svelto.IoC.Inject]
    internal CameraRig CubeService { private get; set; }

    [Svelto.IoC.Inject]
    internal Svelto.ServiceLayer.IServiceRequestFactory ServiceRequestFactory { private get; set; }

    [Svelto.IoC.Inject]
    internal ICubeStorage CubeStorage { private get; set; }

    [Svelto.IoC.Inject]
    internal Svelto.Factories.IGameObjectFactory GameObjectFactory { private get; set; }

    void _onAmountUpdate(CubeTypeID itemId, uint amount)
    {
        uint current = this.GetCubeCount(itemId);

        // The count is only ever lowered: with 5 queued, an update to 3 stores 3, an update to 0
        // removes the entry, and an update to 8 changes nothing.
        if(current > amount)
        {
            this._itemDic[itemId] = amount;

            if(amount == 0)
            {
                this._itemDic.Remove(itemId);
            }
        }

        this.RecalculateTotals();
    }

    public uint GetCubeCount(CubeTypeID itemId)
    {
        if(!this._itemDic.ContainsKey(itemId))
        {
            return 0;
        }
        
        return this._itemDic[itemId];
    }

    public long GetTotalCubeCount()
    {
        long num = 0;

        for(int i = 0; i < _totalPowerLevelForItemRarity.Length; ++i)
        {
            num += this._totalPowerLevelForItemRarity[i];
        }

        return num;
    }

    public long GetRarityRating(Loot.CubeRarity rarity)
    {
        return _totalCPURatingForItemRarity[(int)rarity];
    }

    public long GetRarityCount(Loot.CubeRarity rarity)
    {
        return this._totalPowerLevelForItemRarity[(int)rarity];
    }

    public void RemoveCubes(CubeTypeID itemId, uint amt)
    {
        if(this._itemDic.ContainsKey(itemId))
        {
            uint num = this._itemDic[itemId];
            // When amt exceeds the stored count the unsigned difference wraps, and the int cast
            // makes it negative for small gaps, so 3 - 5 reads as -2 and clamps to 0.
            uint updatedValue = (uint)UnityEngine.Mathf.Clamp((int)(num - amt), 0, int.MaxValue);
            this._itemDic[itemId] = updatedValue;

            if(this._itemDic[itemId] == 0)
            {
                this._itemDic.Remove(itemId);
            }
        }

        this.RecalculateTotals();
    }

    public bool TryAddCubes(CubeTypeID itemId, uint amt)
    {
        uint craftedInDict = this.GetCubeCount(itemId);
        uint maxCraftAmt = this.CubeService.GetAvailableCount(itemId);

        // First check: with 2 queued and 4 available, adding 3 is refused without firing any
        // listener.
        if(craftedInDict + amt > maxCraftAmt)
        {
            return false;
        }

        int maxAmt = this.CubeDataSource.GetCubeLevel(itemId);

        if(maxAmt > 0)
        {
            uint owned = this.CubeService.GetOwnedCount(itemId);
            // Second check, only for types whose level is above 0: with 10 owned, 2 queued and 3
            // added, 5 remain, so a level of 6 refuses the add and fires OnCraftingDicFull.
            uint remainingAmt = owned - (craftedInDict + amt);

            if(remainingAmt < maxAmt)
            {
                this.OnCraftingDicFull();

                return false;
            }
        }

        if(!this._itemDic.ContainsKey(itemId))
        {
            this._itemDic.Add(itemId, amt);
        }
        else
        {
            var item = this._itemDic;
            item[itemId] += amt;
        }

        this.RecalculateTotals();

        return true;
    }

    public void RecalculateTotals()
    {
        // Totals are rebuilt from scratch, so every change to the dictionary must be followed by
        // this call to keep them in step.
        for(int k = 0; k < this._totalCPURatingForItemRarity.Length; ++k)
        {
            this._totalCPURatingForItemRarity[k] = 0;
            this._totalPowerLevelForItemRarity[k] = 0;
        }

        foreach(var itemDetails in this._itemDic)
        {
            CubeTypeID itemId = itemDetails.Key;
            uint quantity = itemDetails.Value;

            Loot.CubeRarity rarity = this.CubeDataSource.GetCubeRarity(itemId);

            // The power array holds cost times quantity per rarity: 3 cubes costing 20 add 60 to
            // their rarity's slot.
            long itemPowerLevel = this.CubeDataSource.GetCubeCost(itemId) * quantity;

            this._totalPowerLevelForItemRarity[(int)rarity] += itemPowerLevel;

            CubeTypeData cubeType = this.CubeCatalog.TryGetCubeTypeData(itemId);

            // CPU rating and quantity are widened to long before multiplying, so large counts do
            // not overflow 32 bits.
            this._totalCPURatingForItemRarity[(int)rarity] += (long)cubeType.cubeData.cpuRating * (long)quantity;
        }
    }

    public uint GetTotalCount()
    {
        // Sums the raw queued counts of every type, unlike GetTotalCubeCount, which sums the
        // per-rarity cost totals.
        uint num = 0;

        foreach(System.Collections.Generic.KeyValuePair<CubeTypeID, uint> kvp in this._itemDic)
        {
            num += kvp.Value;
        }

        return num;
    }

    void _createLoadingScreen()
    {
        this._craftingScreen = this.GameObjectFactory.Build(ObfuscatedStrings.GetString(1517078170));
        _craftingScreen.name = ObfuscatedStrings.GetString(1517035610);
        _craftingScreen.SetActive(true);
        // The loading screen text comes from the string table through a looked-up key.
        this._craftingScreen.GetComponent<GenericLoadingScreen>().text = StringTableBase<StringTable>.Instance.GetString(ObfuscatedStrings.GetString(1517081384));
    }

    void _destroyLoadingScreen()
    {
        UnityEngine.Object.Destroy(this._craftingScreen);

        this._craftingScreen = null;
    }

    void _showServiceMessageBoxAndExit(Svelto.ServiceLayer.ServiceBehaviour serviceBehaviour)
    {
        // The dialog's button calls Application.Quit, so closing it this way ends the game.
        ErrorDialogData options = new ErrorDialogData(serviceBehaviour.errorTitle, serviceBehaviour.errorBody, StringTableBase<StringTable>.Instance.GetString(ObfuscatedStrings.GetString(1517062150)), new System.Action(UnityEngine.Application.Quit));

        ErrorReporter2.ShowError(options, null, true);
    }

    public void Refresh()
    {
        this.OnEmptyReset();
    }

    public void Submit()
    {
        uint count = this.GetTotalCount();

        // Totals are rebuilt before reading so listeners get a cost that matches the current
        // dictionary.
        this.RecalculateTotals();

        long total = this.GetTotalCubeCount();

        if(count == 0)
        {
            // An empty basket only plays the error sound; no listener is called.
            Fabric.EventManager.Instance.PostEvent(AudioFabricEvent.Name(AudioFabricGameEvents.UIButtonError));
        }
        else
        {
            this.OnCraftingRequestStatus(count, total);
        }
    }

    public void RequestEmpty()
    {
        uint count = this.GetTotalCount();

        if(count == 0)
        {
            Fabric.EventManager.Instance.PostEvent(AudioFabricEvent.Name(AudioFabricGameEvents.UIButtonError));
        }
        else
        {
            this.OnCraftingRequestStatusFail();
        }
    }

    public void ClearCubes()
    {
        Utility.Console.Log(ObfuscatedStrings.GetString(1517043505));

        this._itemDic.Clear();

        this.RecalculateTotals();
    }

    public void Craft(System.Action onFinished)
    {
        if(this.GetTotalCount() == 0)
        {
            // An empty basket returns before the callback is stored, so onFinished is never called
            // in that case.
            return;
        }

        this.OnCraftingRequestStarted = onFinished;

        this._createLoadingScreen();

        // CubeService.Load runs first so the availability checks below use fresh data.
        _requestSaveRecipeFromServer(_onRequestSaveRecipeFromServerFinished);
    }

    void _requestSaveRecipeFromServer(System.Action action)
    {
        this.CubeService.Load(action);
    }

    void _onRequestSaveRecipeFromServerFinished()
    {
        CubeTypeID cube;

        uint numberItemUsed = 0;
        uint itemsToCraft;

        long powerLevel = 0;
        long requiredCraftingPoints;

        foreach(System.Collections.Generic.KeyValuePair<CubeTypeID, uint> kvp in this._itemDic)
        {
            cube = kvp.Key;
            itemsToCraft = kvp.Value;
            numberItemUsed += itemsToCraft;
            // Adds sell price times count for each type into the value sent with the telemetry
            // call.
            long cpuRating = this.CubeDataSource.GetCubeSellPrice(cube) * itemsToCraft;
            powerLevel += cpuRating;

            requiredCraftingPoints = 0;

            // A type that is not owned counts as 0 available, so any queued amount of it fails the
            // check.
            if(this.CubeService.IsOwned(cube))
            {
                requiredCraftingPoints = this.CubeService.GetAvailableCount(cube);
            }

            if(requiredCraftingPoints < this._itemDic[cube])
            {
                this._destroyLoadingScreen();

                ErrorDialogData popup = new ErrorDialogData(StringTableBase<StringTable>.Instance.GetString(ObfuscatedStrings.GetString(1517043473)), StringTableBase<StringTable>.Instance.GetString(ObfuscatedStrings.GetString(1517043432)));

                ErrorReporter2.ShowError(popup, null, true);

                // ClearCubes empties the dictionary during this foreach, so the method returns
                // right after instead of moving on to the next entry.
                this.ClearCubes();

                this.OnCraftingRequestStarted();

                return;
            }
        }

        // Both sums are cast to int for the telemetry call.
        Telemetry.LogTwoIntsAlt((int)powerLevel, (int)numberItemUsed);

        this._sendCraftRequest();
    }

    void _sendCraftRequest()
    {
        System.Collections.Generic.Dictionary<uint, uint> __craftedItems = new System.Collections.Generic.Dictionary<uint, uint>();

        foreach(System.Collections.Generic.KeyValuePair<CubeTypeID, uint> kvp in this._itemDic)
        {
            // The request is keyed by each cube type's numeric ID.
            __craftedItems[kvp.Key.ID] = kvp.Value;
        }

        CraftRequest serviceRequest = this.ServiceRequestFactory.Create<CraftRequest, System.Collections.Generic.Dictionary<uint, uint>>(__craftedItems);

        serviceRequest.SetAnswer(new Svelto.ServiceLayer.ServiceAnswer<WeaponTargetMap>(this._onServiceSaveRecipeRequestSuccess, this._onServiceSaveRecipeRequestFail));

        serviceRequest.Execute();
    }

    void _onServiceSaveRecipeRequestSuccess(WeaponTargetMap cubeResponse)
    {
        this._destroyLoadingScreen();

        try
        {
            // Any exception while applying the result logs it and shows a dialog that quits the
            // game; the basket is not cleared and the callback is not called.
            this._onItemRequestResultSaved(cubeResponse);
        }
        catch(Exception e)
        {
            Utility.Console.LogError(ObfuscatedStrings.GetString(1517043401) + e.Message, true);
            Utility.Console.LogError(e.StackTrace, true);

            Svelto.ServiceLayer.ServiceBehaviour behaviour = new Svelto.ServiceLayer.ServiceBehaviour(ObfuscatedStrings.GetString(1517074033), ObfuscatedStrings.GetString(1517036459));

            this._showServiceMessageBoxAndExit(behaviour);

            return;
        }

        // Only a fully applied result clears the basket and calls the completion callback.
        this.ClearCubes();

        this.OnCraftingRequestStarted();
    }

    void _onItemRequestResultSaved(WeaponTargetMap cubeResponse)
    {
        this.CubeStorage.Load(null);

        foreach(System.Collections.Generic.KeyValuePair<uint, uint> itemRequestResult in cubeResponse.mapping)
        {
            // Each returned pair sets the owned count for the cube type with that numeric ID.
            this.CubeService.SetOwned(new CubeTypeID(itemRequestResult.Key), itemRequestResult.Value);
        }
    }

    void _onServiceSaveRecipeRequestFail(Svelto.ServiceLayer.ServiceBehaviour serviceBehaviour)
    {
        Svelto.ServiceLayer.ServiceBehaviour _serviceBehaviour = serviceBehaviour;

        this._destroyLoadingScreen();

        string _restart = StringTableBase<StringTable>.Instance.GetString(ObfuscatedStrings.GetString(1517078120));

        // The retry action puts the loading screen back before running the service's own retry,
        // and the alternative action is passed on unchanged.
        ErrorReporter2.ShowError(new ErrorDialogData(_serviceBehaviour.errorTitle, _serviceBehaviour.errorBody, _restart, _serviceBehaviour.alternativeText, delegate()
        {
            this._createLoadingScreen();
            _serviceBehaviour.MainBehaviour.Invoke();
        }, _serviceBehaviour.Alternative), null, true);
    }
}

internal sealed class VehicleEntityDescriptor : Svelto.ECS.EntityDescriptor
{
    private static readonly Svelto.ECS.INodeBuilder[] _nodesToBuild;

    public VehicleEntityDescriptor(object[] extraNodes) : base(_nodesToBuild, extraNodes)
    {}

    static VehicleEntityDescriptor()
    {
        // Each vehicle entity gets movement, stun and locator nodes in this order, plus the
        // caller's extra nodes.
        _nodesToBuild = new Svelto.ECS.INodeBuilder[]
        {
            new Svelto.ECS.NodeBuilder<MovementNode>(),
            new Svelto.ECS.NodeBuilder<EmpStunNode>(),
            new Svelto.ECS.NodeBuilder<EmpLocatorNode>()
        };
    }
}

internal abstract class RequestHandlerBase : ClanSearchContext
{
    /// <summary>
    /// Set before LoadHeaders runs and cleared by either callback; LoadHeadersRoutine polls it.
    /// </summary>
    bool _isWaitingServerResponse = false;

    [System.Runtime.CompilerServices.SpecialName]
    public abstract int GetPriority();

    public abstract void LoadHeaders(System.Action successCallback, System.Action<Svelto.ServiceLayer.ServiceBehaviour> failCallback);

    // IEnumerator
    public virtual System.Collections.IEnumerator LoadHeadersRoutine()
    {
        _isWaitingServerResponse = true;

        this.LoadHeaders(delegate
        {
            _isWaitingServerResponse = false;

            Utility.Console.Log(ObfuscatedStrings.GetString(1517057454));
        },
        delegate(Svelto.ServiceLayer.ServiceBehaviour serviceBehaviour)
        {
            _isWaitingServerResponse = false;

            Utility.Console.Log(ObfuscatedStrings.GetString(1517057420));
        });

        // Yields once per step until a callback clears the flag; if LoadHeaders calls back at
        // once, the loop never runs.
        while(this._isWaitingServerResponse)
        {
            yield return null;
        }

        yield break;
    }

    public virtual T ConvertKeyToType<T>(int milestone)
    {
        T server = default(T);

        // Only string results are built, as a looked-up prefix followed by the milestone number;
        // every other T gets default(T).
        if(typeof(T) == typeof(string))
        {
            string str;
            str = ObfuscatedStrings.GetString(1517057399) + milestone;

            try
            {
                server = (T)System.Convert.ChangeType(str, typeof(T));
            }
            catch
            {
                server = default(T);
            }
        }

        return server;
    }

    // constructor
    protected RequestHandlerBase()
    {}
}
#pragma warning restore 0109
