/*
 * Builds AI bot machines from a MachineState. SpawnBot creates the cube grid and walks every part
 * to collect weapon group ids, renderers, transforms and batchable cubes. It then creates the
 * machine with audio, batches cubes into a chunk mesh, and adds centre transforms. When the
 * machine has parts it also adds the AI input and movement systems, and it always registers the
 * bot at the end. The colour palette and the activable id list arrive through service requests
 * sent in OnDependenciesInjected, and SpawnBot reads both.
 */
using System.Collections.Generic;
using Simulation;
using Simulation.Hardware.Weapons;
using Simulation.SinglePlayer;
using AlignmentRectifier = Simulation.SinglePlayer.AlignmentRectifier;
using Svelto.DataStructures;
using Svelto.ServiceLayer;
using UnityEngine;

internal sealed class AIBotSpawner : IInjectionListener
{
    /// <summary>
    /// Public entry point that only reorders the arguments for the private overload.
    /// </summary>
    public void SpawnBot(MachineState machineState, string botName, out BotControllers controllers, out BotHandle bot)
    {
        SpawnBot(botName, machineState, out controllers, out bot);
    }

    void SpawnBot(string botName, MachineState machineState, out BotControllers controllers, out BotHandle bot)
    {
        CubeGridBuilder builder = new CubeGridBuilder(CubeProvider, ServiceRequestFactory, ItemCatalog, _cubePrefabs, WeaponDataProvider, MachineDataProvider);
        
        machineState.AimState = new CubeGrid();

        machineState.Parts = new FasterList<Block>();

        controllers = new BotControllers();

        // BuildGrid receives the new AimState and Parts instances and the Cooldown, which the code
        // below reads; its result is what controllers holds from here on.
        controllers = builder.BuildGrid(machineState.Machine.GetCurrentMachineData(), machineState.AimState, machineState.Cooldown, machineState.Parts, TargetType.Player);

        int cubesCount = machineState.Parts.Count;
        machineState.Transforms = new FasterList<Transform>(cubesCount);

        FasterList<TransformAndHandler> cubesToBatch = new FasterList<TransformAndHandler>(cubesCount);

        machineState.Renderers = new FasterList<Renderer>();

        List<int> weaponsToOrder = new List<int>();
        
        // Each activable part adds one entry to weaponsToOrder, so two parts of the same weapon
        // add its group id twice. Batchable parts go to the chunk batch, while the others
        // contribute their own renderers, inactive ones included.
        foreach (Block block in machineState.Parts)
        {
            CubeTypeID cubeTypeID = block.GetPersistentCubeData().cubeType;
            ItemDescriptor correspondingCubeType = ItemCatalog.GetItemDescriptor(cubeTypeID);
            if (correspondingCubeType != null && correspondingCubeType.isActivable)
            {
                weaponsToOrder.Add(EntityGroupMapper.GetGroupId(correspondingCubeType));
            }

            GameObject partGameObject = machineState.AimState.GetCubeObject(block.position);

            Transform partTransform = partGameObject.transform;

            if (block.GetPersistentCubeData().isBatchable)
            {
                cubesToBatch.Add(new TransformAndHandler(partTransform, block));
            }
            else
            {
                machineState.Renderers.AddRange(partGameObject.GetComponentsInChildren<Renderer>(true));
            }

            machineState.Transforms.Add(partTransform);

            WheelColliderCreator wheelCreator = partGameObject.GetComponent<WheelColliderCreator>();

            // Wheel parts are flagged as AI-owned and built as their own entity, keyed by the
            // part's instance id.
            if (wheelCreator != null)
            {
                wheelCreator.isOwnedByAi = true;
                EntityFactory.BuildEntity(partGameObject.GetInstanceID(), new EntityInitializer(new object[] { wheelCreator }));
            }
            
            SetPartLayers(partTransform);

            ApplyPartColor(partGameObject, block);
        }

        // Keeps only group ids found in _activableIds, in part order and with duplicates: for [5,
        // 5, 7] with only 5 activable, the order becomes [5, 5]. An empty list skips the filter
        // and stays empty.
        if (weaponsToOrder.Count > 0)
        {
            List<int> activableWeapons = new List<int>();

            for (int i = 0; i < weaponsToOrder.Count; i++)
            {
                if (_activableIds.Contains(weaponsToOrder[i]))
                    activableWeapons.Add(weaponsToOrder[i]);
            }

            weaponsToOrder = activableWeapons;
        }

        machineState.WeaponOrder = new Services.Simulation.WeaponOrderSimulation(weaponsToOrder.ToArray());

        bot = MachineAudioBuilder.CreateMachineWithAudio(machineState, machineState.Transforms, machineState.Parts, Vector3.zero, Vector3.zero, Quaternion.identity, BehaviourFactory, machineState.AimState, TargetType.Player);

        // Turning off isKinematic lets physics move the bot's rigidbody.
        bot.Rigidbody.isKinematic = false;

        controllers.abvf.Rebuild(LayerMasks.ChassisLayerIndex, 4.0F, bot.Rigidbody.transform);
        
        controllers.abvg.agxt(bot.Rigidbody.transform, LayerMasks.ChassisLayerIndex, controllers.abvf, machineState.Cooldown.BoundsCenter);

        bot.Rigidbody.gameObject.AddComponent<AIWeaponRaycast>();

        machineState.Pieces = new List<BotHandle>();
        
        machineState.Pieces.Add(bot);

        machineState.HealthState = controllers.abvf;

        machineState.MovementState = controllers.abvg;

        machineState.Root = bot.Root;

        // Batchable cubes are merged into one chunk object under the rigidbody's transform. Its
        // renderers join the non-batchable ones, so machineState.Renderers covers both kinds of
        // part.
        GameObject batchedObject = ChunkMeshBuilder.CreateChunkObject(_colorPalette, bot.Rigidbody.transform, cubesToBatch, TargetType.Player);

        machineState.Renderers.AddRange(batchedObject.GetComponentsInChildren<Renderer>(true));

        new CubeMachineInitialiser().Configure(machineState.Transforms);

        GameObject botGameObject;

        bot.Rigidbody.gameObject.name = botName;

        bot.Rigidbody.gameObject.AddComponent<LocallyControlTeleportAway>();
        
        botGameObject = bot.Rigidbody.gameObject;
        
        CreateCenterTransforms(botGameObject.transform, machineState.Cooldown);

        // A machine with no parts gets no input wrapper or systems, only the registration below.
        // Otherwise two entities are built on the input wrapper's instance id: one with the hover
        // controller and one with the teleport-away system, each with the same name component.
        if (machineState.Parts.Count > 0)
        {
            AIInputWrapper botInterface = bot.Rigidbody.gameObject.AddComponent<AIInputWrapper>();

            AlignmentRectifier.AIBotNameComponent botNameComponent = new AlignmentRectifier.AIBotNameComponent(botName);

            HoverVehicleController botInputSystem = new HoverVehicleController();
            
            botInputSystem.Setup(bot.Rigidbody, botInterface, Ticker, NavigationService);
            
            BuildBotEntity(botInterface, botInputSystem, botNameComponent);

            HalfRatioProvider botHelperSystem = new HalfRatioProvider();
            botHelperSystem.Setup(bot.Rigidbody, Ticker);

            BotTeleportAway deathSystem = new BotTeleportAway();
            deathSystem.pwg(bot.Rigidbody.gameObject, Ticker, NavigationService);
            
            BuildBotEntity(botInterface, deathSystem, botNameComponent);
        }

        BotRegistrar.vat(bot.Rigidbody, machineState.AimState, TargetType.Player, true);
    }

    /// <summary>
    /// Wraps the system and name component in one descriptor and builds an entity under the given
    /// component's instance id.
    /// </summary>
    void BuildBotEntity(AIInputWrapper botInterface, IAlignmentRectifierListener botSystem, AlignmentRectifier.IAIBotNameComponent botName)
    {
        ConfigEntityDescriptor descriptor = new ConfigEntityDescriptor(new object[] { botSystem, botName });

        EntityFactory.BuildEntity(botInterface.GetInstanceID(), descriptor);
    }

    /// <summary>
    /// First moves child objects on the water layer to the projectile layer. Then every collider
    /// not on the marker layer moves to the chassis layer; this pass runs last, so a collider that
    /// started on the water layer ends on the chassis layer. GetComponentsInChildren without true
    /// skips inactive children.
    /// </summary>
    void SetPartLayers(Transform part)
    {
        Transform[] partTransforms = part.GetComponentsInChildren<Transform>();

        for (int i = 0; i < partTransforms.Length; i++)
        {
            Transform partTransform = partTransforms[i];
            if (partTransform.gameObject.layer == LayerMasks.WaterLayerIndex)
                partTransform.gameObject.layer = LayerMasks.ProjectileLayerIndex;
        }

        Collider[] partColliders = part.GetComponentsInChildren<Collider>();

        for (int i = 0; i < partColliders.Length; i++)
        {
            Collider collider = partColliders[i];
            if (collider.gameObject.layer != LayerMasks.MarkerLayerIndex)
                collider.gameObject.layer = LayerMasks.ChassisLayerIndex;
        }
    }

    /// <summary>
    /// Both branches index the palette by block.RotationIndex. Batchable cubes store that entry's
    /// primary colour on the block, while other parts get a MachinePartColorUpdater initialized
    /// with the entry.
    /// </summary>
    void ApplyPartColor(GameObject part, Block block)
    {
        if (block.GetPersistentCubeData().isBatchable)
        {
            block.color = (Color)_colorPalette[block.RotationIndex].GetPrimaryColor();
        }
        else
        {
            MachinePartColorUpdater updater = part.AddComponent<MachinePartColorUpdater>();

            updater.Initialize(_colorPalette[block.RotationIndex]);
        }
    }

    /// <summary>
    /// Adds two children under the parent. One sits at the bounds centre with a MachineCenter and
    /// becomes data.TargetTransform. The other is shifted along local z by 0.1666 of the bounds
    /// depth and becomes data.OriginTransform: for BoundsSize.z 12 the offset is about 2.0.
    /// </summary>
    void CreateCenterTransforms(Transform parent, TargetPlacement data)
    {
        GameObject centerObject = new GameObject(ObfuscatedStrings.GetString(1517028748));

        MachineCenter machineCenter = centerObject.AddComponent<MachineCenter>();
        
        Transform centerTransform = centerObject.transform;
        centerTransform.parent = parent;
        centerTransform.localPosition = data.BoundsCenter;
        data.TargetTransform = centerTransform;

        GameObject front = new GameObject(ObfuscatedStrings.GetString(1517028731));
        centerTransform = front.transform;
        centerTransform.parent = parent;
        
        Vector3 add = new Vector3(0.0F, 0.0F, data.BoundsSize.z * 0.1666F); 
        centerTransform.localPosition = data.BoundsCenter + add;
        data.OriginTransform = centerTransform;
    }

    [Svelto.IoC.Inject]
    internal ConfigProvider ItemCatalog
    {
        private get
        {
            return _itemCatalog;
        }
        set
        {
            _itemCatalog = value;
        }
    }
    
    [Svelto.IoC.Inject]
    internal GameConfiguration CubeProvider
    {
        private get
        {
            return _cubeProvider;
        }
        set
        {
            _cubeProvider = value;
        }
    }
    
    [Svelto.IoC.Inject]
    internal Svelto.ServiceLayer.IServiceRequestFactory ServiceRequestFactory
    {
        private get
        {
            return _serviceRequestFactory;
        }
        set
        {
            _serviceRequestFactory = value;
        }
    }

    [Svelto.IoC.Inject]
    internal Svelto.Factories.IMonoBehaviourFactory BehaviourFactory
    {
        private get
        {
            return _behaviourFactory;
        }
        set
        {
            _behaviourFactory = value;
        }
    }

    [Svelto.IoC.Inject]
    internal ICubeService MachineDataProvider
    {
        private get
        {
            return _machineDataProvider;
        }
        set
        {
            _machineDataProvider = value;
        }
    }
    
    [Svelto.IoC.Inject]
    internal BoxColliderPool WeaponDataProvider
    {
        private get
        {
            return _weaponDataProvider;
        }
        set
        {
            _weaponDataProvider = value;
        }
    }

    [Svelto.IoC.Inject]
    internal Svelto.ECS.IEntityFactory EntityFactory
    {
        private get
        {
            return _entityFactory;
        }
        set
        {
            _entityFactory = value;
        }
    }

    [Svelto.IoC.Inject]
    internal Svelto.Ticker.ITicker Ticker
    {
        private get
        {
            return _ticker;
        }
        set
        {
            _ticker = value;
        }
    }

    [Svelto.IoC.Inject]
    internal IBotRegistrar BotRegistrar
    {
        private get
        {
            return _botRegistrar;
        }
        set
        {
            _botRegistrar = value;
        }
    }
    
    [Svelto.IoC.Inject]
    internal ActionRegistry NavigationService
    {
        private get
        {
            return _navigationService;
        }
        set
        {
            _navigationService = value;
        }
    }

    /// <summary>
    /// Passed to every CubeGridBuilder; this class never adds entries itself.
    /// </summary>
    Dictionary<CubeTypeID, GameObject> _cubePrefabs = new Dictionary<CubeTypeID, GameObject>();
    
    ColorPalette _colorPalette;

	/// <summary>
	/// Both answers store into fields that SpawnBot reads, so _colorPalette and _activableIds keep
	/// their defaults until the answers arrive.
	/// </summary>
	void IInjectionListener.OnDependenciesInjected()
	{
        ColorPaletteRequest paletteRequest = ServiceRequestFactory.Create<ColorPaletteRequest>();
        paletteRequest.SetAnswer
        (
            new ServiceAnswer<ColorPalette>(
                delegate (ColorPalette palette)
                {
                    _colorPalette = palette;
                }
            )
        );
        paletteRequest.Execute();
        
        IRequestMarker activableRequest = ServiceRequestFactory.Create<IRequestMarker>();
        activableRequest.SetAnswer(
            new ServiceAnswer<System.Collections.Generic.List<int>>(
            delegate (System.Collections.Generic.List<int> ids)
            {
                _activableIds = ids;
            }
            )
        );
        ((IServiceRequest)activableRequest).Execute();
    }

    List<int> _activableIds;

    ConfigProvider _itemCatalog;

    GameConfiguration _cubeProvider;

    Svelto.ServiceLayer.IServiceRequestFactory _serviceRequestFactory;

    Svelto.Factories.IMonoBehaviourFactory _behaviourFactory;

    ICubeService _machineDataProvider;

    BoxColliderPool _weaponDataProvider;

    Svelto.ECS.IEntityFactory _entityFactory;

    Svelto.Ticker.ITicker _ticker;

    IBotRegistrar _botRegistrar;

    ActionRegistry _navigationService;
}
