/*
 * Loads the player's machine into the world and paints its cubes. After injection it requests the
 * colour palette and registers a garage callback that destroys all cubes and reloads by machine
 * id; framework initialisation starts a load with a null id. A load is a chain of service
 * requests: movement data, then inventory accounting, then colour data, then the machine routine,
 * with colours applied only when both palette and colour data are present. Failures of the palette
 * and movement requests are stored in serviceBehaviour and reported at initialisation. Tick and
 * position listeners live in delegate fields changed under the instance lock.
 */
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using Svelto.Context;
using Svelto.Factories;
using Svelto.IoC;
using Svelto.ServiceLayer;
using UnityEngine;

internal sealed partial class MachineLoadController : IWaitForFrameworkInitialization, IInjectionListener {
    GameObject loadingScreen;
    ShortCutMode shortCutModeOnLoad;
    ColorPalette colorPalette;
    ServiceBehaviour serviceBehaviour;
    /// <summary>
    /// Starting from a no-op lambda means the delegate is never null even after every added
    /// listener is removed again.
    /// </summary>
    Action<uint> onTick = tick => { };
    Action<Vector3, Vector3, Vector3> onPositionChanged = (position, rotation, scale) => { };

    [Inject] internal CubeWorld WorldContext { private get; set; }
    [Inject] internal ConfigProvider CubeLibrary { private get; set; }
    [Inject] internal GameConfiguration GameConfig { private get; set; }
    [Inject] internal CameraRig CubeInventory { private get; set; }
    [Inject] internal IGameObjectFactory GameObjectFactory { private get; set; }
    [Inject] internal GameSessionState ShortCutService { private get; set; }
    [Inject] internal CommandBuilder EventBroker { private get; set; }
    [Inject] internal MothershipSessionController NavigationService { private get; set; }
    [Inject] internal IServiceRequestFactory ServiceRequests { private get; set; }
    [Inject] internal ProfileStore Garage { private get; set; }
    [Inject] internal BlockPool Cubes { private get; set; }
    [Inject] internal CubeColorManager CubeColours { private get; set; }

    /// <summary>
    /// Synchronized locks this instance, so the read-modify-write of += and -= cannot lose a
    /// listener when threads subscribe at the same time.
    /// </summary>
    [MethodImpl(MethodImplOptions.Synchronized)]
    public void AddTickListener(Action<uint> listener) {
        onTick += listener;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void RemoveTickListener(Action<uint> listener) {
        onTick -= listener;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void AddPositionListener(Action<Vector3, Vector3, Vector3> listener) {
        onPositionChanged += listener;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void RemovePositionListener(Action<Vector3, Vector3, Vector3> listener) {
        onPositionChanged -= listener;
    }

    void IWaitForFrameworkInitialization.OnFrameworkInitialized() {
        LoadMachine(null);
        // Holds a failure stored by the palette or movement request if one has already arrived; it
        // is reported once, then cleared so it is not shown again.
        if (serviceBehaviour != null) {
            if (serviceBehaviour.exceptionThrown != null) {
                Debug.LogException(serviceBehaviour.exceptionThrown);
            }
            else {
                Debug.LogException(new Exception(ObfuscatedStrings.GetString(1517028834)));
            }

            ErrorReporter2.ShowError(serviceBehaviour);
            serviceBehaviour = null;
        }

        IsLoading(false);
    }

    void IInjectionListener.OnDependenciesInjected() {
        ColorPaletteRequest paletteRequest = ServiceRequests.Create<ColorPaletteRequest>();
        paletteRequest.SetAnswer(new ServiceAnswer<ColorPalette>(
            palette => colorPalette = palette,
            behaviour => serviceBehaviour = behaviour
            ));
        paletteRequest.Execute();
        // Each callback destroys the current cubes before loading, so cubes from the previous
        // machine do not stay in the world.
        Garage.fpk(machineId => {
            Cubes.DestroyAllCubes();
            LoadMachine(machineId);
        });
    }

    void LoadMachine(uint? machineId) {
        IsLoading(true);
        ServiceRequests.Create<LoadMachineMovementRequest, uint?>(machineId).SetAnswer(new ServiceAnswer<MachineMovementContext>(
            LoadColours,
            behaviour => {
                serviceBehaviour = behaviour;
                IsLoading(false);
            })).Execute();
    }

    void LoadColours(MachineMovementContext context) {
        MachineModel model = context.machineModel;
        CubeInventory.ResetUsed();
        // Recounts inventory from scratch: each Sequence group consumes its size, so three cells
        // with Sequence 5 and one with 7 give Consume(5, 3) and Consume(7, 1).
        foreach (IGrouping<uint, CubeCellState> cubes in model.GetCurrentMachineData().AsReadOnly().GroupBy(cube => cube.Sequence))
            CubeInventory.Consume((CubeTypeID)cubes.Key, (uint)cubes.Count());
        ServiceRequests.Create<IResponseHandler, NamedCount>(new NamedCount(Authentication.User.Instance().Username, context.lastTick)).SetAnswer(new ServiceAnswer<byte[]>(
            colours => {
                model.LoadRobotColorData(colours);
                // If the colour request fails, the routine still starts, only without the colour
                // step.
                StartMachineRoutine(model, () => ApplyColours(model), context.lastTick);
            },
            behaviour => StartMachineRoutine(model, null, context.lastTick))).Execute();
    }

    void ApplyColours(MachineModel model) {
        byte[] colours = model.GetColorData();
        if (colorPalette == null || colours == null) {
            return;
        }
        KeyedItemList cubes = model.GetCurrentMachineData();
        Svelto.DataStructures.FasterList<Block> coloured = new Svelto.DataStructures.FasterList<Block>();
        // Pairs cube i with colour byte i up to the shorter length, so 10 cubes with 8 colour
        // bytes colour only the first 8.
        for (int i = 0; i < cubes.GetCount() && i < colours.Length; i++) {
            CubeCell cell = WorldContext.GetCubeEntry(cubes[i].Offset);
            // Skips cubes with no world entry and bytes outside the palette; with 16 palette
            // entries, byte 20 is ignored.
            if (cell == null || colours[i] >= colorPalette.GetCount()) {
                continue;
            }
            Block block = cell.GetBlock();
            block.colourIndex = colours[i];
            block.colour = colorPalette[colours[i]];
            coloured.Add(block);
        }
        Mothership.CubeColorUpdater.palette = colorPalette;
        CubeColours.RefreshCubeColors(coloured);
    }

    bool isLoading;

    public bool IsLoading() {
        return isLoading;
    }
    void IsLoading(bool isLoading) {
        this.isLoading = isLoading;
    }
}
