/*
 * Loads a saved machine into the cube world over several frames. StartMachineRoutine first strips
 * cube types that have a nonzero limit from CubeInventory.GetCubeSpoiled, releasing each one and
 * showing a dialog. It then starts a hand-written iterator on TaskRunner. The iterator shows a
 * loading screen and builds a block and a game object for each remaining cube, yielding after
 * every 50 placed cubes. When it finishes, it hides the screen, clears the loading flag, and calls
 * the save callback and onTick.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Svelto.DataStructures;
using UnityEngine;

partial class MachineLoadController {
    public void StartMachineRoutine(MachineModel model, Action OnSave, uint blueprintID) {
        // Stripping must happen before the routine is created, because the routine enumerates the
        // same machine data.
        RemoveSpecialCubesFromModel(model);

        WorldContext.SetGridActive(true);
        // The routine only starts running when TaskRunner first calls MoveNext, so no cube exists
        // yet when this method returns.
        TaskRunner.Instance.Run(Coroutine_ValidateBlueprint(model.GetCurrentMachineData(), WorldContext, OnSave, blueprintID));
    }
    void RemoveSpecialCubesFromModel(MachineModel model) {
        int start = model.GetCurrentMachineData().GetCount();
        List<CubeCellState> toRemove = new List<CubeCellState>();
        Dictionary<uint, uint> specialCubesCount = new Dictionary<uint, uint>();
        // Scans from the last cube backwards, so for each limited type the cubes latest in the
        // list are taken first. For example, with a limit of 2 and three cubes of that type at
        // indices 1, 4 and 7, the cubes at 7 and 4 are removed.
        for (int i = start - 1; i >= 0; i--) {
            CubeCellState cubeAssetData = model.GetCurrentMachineData()[i];
            uint cubeType = cubeAssetData.Sequence;
            uint maxCount = CubeInventory.GetCubeSpoiled((CubeTypeID)cubeType);
            if (maxCount > 0) {
                if (!specialCubesCount.ContainsKey(cubeType)) {
                    specialCubesCount[cubeType] = 0;
                }
                // Takes at most maxCount cubes per type; cubes beyond that count stay in the
                // machine.
                if (maxCount > specialCubesCount[cubeType]) {
                    specialCubesCount[cubeType]++;
                    toRemove.Add(cubeAssetData);
                }
            }
        }

        // Removal is deferred until after the indexed scan, so the scan reads an unchanged list.
        // Each removed cube returns one unit to the inventory.
        foreach (CubeCellState val in toRemove) {
            model.GetCurrentMachineData().Remove(val);
            CubeInventory.ReleaseOne((CubeTypeID)val.Sequence);
        }

        // The dialog appears only when something was removed; its callback forces a save of the
        // trimmed machine.
        if (toRemove.Count > 0) {
            ErrorReporter2.ShowError(new ErrorDialogData(
                    StringTableBase<StringTable>.Instance.GetString(ObfuscatedStrings.GetString(1517040650)),
                    StringTableBase<StringTable>.Instance.GetString(ObfuscatedStrings.GetString(1517041645)),
                    StringTableBase<StringTable>.Instance.GetString(ObfuscatedStrings.GetString(1517075777)),
                    () => NavigationService.ForceSave(null)),
                    null,
                    true
            );
        }
    }

    /// <summary>
    /// Packs the arguments into a MachineRoutineIterator that is in state 0. No work happens until
    /// MoveNext is called.
    /// </summary>
    IEnumerator Coroutine_ValidateBlueprint(KeyedItemList cubes, CubeWorld context, Action OnSave, uint blueprintID) {
        MachineRoutineIterator routine = new MachineRoutineIterator();
        routine.Machine = cubes;
        routine.Context = context;
        routine.TargetId = blueprintID;
        routine.OnComplete = OnSave;
        routine.MachineCopy = cubes;
        routine.ContextCopy = context;
        routine.TargetIdCopy = blueprintID;
        routine.OnCompleteCopy = OnSave;
        routine.Owner = this;
        return routine;
    }

    void ShowLoadingScreen() {
        // The null check makes repeated calls build only one screen, and it keeps the saved
        // shortcut mode from being overwritten by the blocked mode.
        if (loadingScreen == null) {
            shortCutModeOnLoad = ShortCutService.GetShortCutMode();
            ShortCutService.SetShortCutMode(ShortCutMode.NoKeyboardInputAllowed);
            loadingScreen = GameObjectFactory.Build(ObfuscatedStrings.GetString(1517081440));
            loadingScreen.name = ObfuscatedStrings.GetString(1517041618);
            loadingScreen.SetActive(true);
            GenericLoadingScreen loadingScreenText = loadingScreen.GetComponent<GenericLoadingScreen>();
            loadingScreenText.text = StringTableBase<StringTable>.Instance.GetString(ObfuscatedStrings.GetString(1517041580));
        }
    }

    void HideLoadingScreen() {
        // Restores the shortcut mode captured when the screen was shown.
        if (loadingScreen != null) {
            UnityEngine.Object.Destroy(loadingScreen);
            ShortCutService.SetShortCutMode(shortCutModeOnLoad);
        }
    }

    private sealed partial class MachineRoutineIterator : IEnumerator, IDisposable, IEnumerator<object> {
        internal bool WasTriggered;
        internal Bounds Bounds;
        internal int Index;
        internal KeyedItemList Machine;
        internal FasterListEnumerator<CubeCellState> CubeEnumerator;
        internal CubeCellState CurrentCube;
        internal CubeWorld Context;
        internal uint CubeTypeId;
        internal GraphNode CubeSearch;
        internal Block SpawnSource;
        internal GameObject HitObject;
        internal Collider[] Colliders;
        internal Collider[] PreviousColliders;
        internal int ColliderIndex;
        internal Collider Collider;
        internal uint TargetId;
        internal Action OnComplete;
        internal int State;
        internal object Current;
        internal KeyedItemList MachineCopy;
        internal CubeWorld ContextCopy;
        internal uint TargetIdCopy;
        internal Action OnCompleteCopy;
        internal MachineLoadController Owner;

        object IEnumerator<object>.Current {
            get { return Current; }
        }

        object IEnumerator.Current {
            get { return Current; }
        }

        /// <summary>
        /// Only state 1 holds a live cube enumerator that needs releasing; every other state has
        /// nothing open.
        /// </summary>
        public void Dispose() {
            int previousState = State;
            State = -1;
            if (previousState == 1) {
                ((IDisposable)CubeEnumerator).Dispose();
            }
        }

        public void Reset() {
            throw new NotSupportedException();
        }

        public bool MoveNext() {
            // In state 0, the first call does the setup and then falls into the loop. In state 1,
            // a later call resumes the loop where the last yield left it. Any other state means
            // the routine has finished.
            switch (State) {
                case 0:
                    State = -1;
                    Owner.IsLoading(true);
                    Owner.ShowLoadingScreen();
                    WasTriggered = false;
                    Index = 0;
                    CubeEnumerator = Machine.AsReadOnly().GetEnumerator();
                    State = 1;
                    break;
                case 1:
                    break;
                default:
                    return false;
            }

            while (CubeEnumerator.MoveNext()) {
                CurrentCube = CubeEnumerator.Current;
                CubeTypeId = CurrentCube.Sequence;
                CubeTypeData cubeType = Owner.CubeLibrary.TryGetCubeTypeData((CubeTypeID)CubeTypeId);
                // Cubes whose type is not in the library are skipped and do not count toward the
                // per-step batch.
                if (cubeType == null) {
                    continue;
                }

                CubeSearch = new GraphNode();
                SpawnSource = new Block(CubeSearch, cubeType.cubeData, CurrentCube.Offset, CurrentCube.Face);
                CubeSearch.SetNodeData(SpawnSource);
                HitObject = Owner.GameConfig.CreateCube((CubeTypeID)CubeTypeId, GridConversion.ByteToWorldPosition(CurrentCube.Offset, Simulation.Hardware.Weapons.TargetType.Player),
                    CubeCellState.GetOrientation(CurrentCube.Face), Simulation.Hardware.Weapons.TargetType.Player);
                SpawnSource.lou(HitObject.GetComponent<CubeInstance>());
                Context.AddCube(CurrentCube.Offset, SpawnSource, HitObject);

                PreviousColliders = Colliders;
                Colliders = HitObject.GetComponentsInChildren<Collider>();
                // The first collider seen starts Bounds, and each later collider, from this or
                // later cubes, enlarges it to enclose all of them.
                for (ColliderIndex = 0; ColliderIndex < Colliders.Length; ColliderIndex++) {
                    Collider = Colliders[ColliderIndex];
                    if (WasTriggered) {
                        Bounds.Encapsulate(Collider.bounds);
                    }
                    else {
                        Bounds = Collider.bounds;
                        WasTriggered = true;
                    }
                }

                Index++;
                // Yields after every 50 placed cubes. With 120 placeable cubes, the first call
                // places 50, the second places 50, and the third places 20, then finishes and
                // returns false. With exactly 100, the third call places none and finishes.
                if (Index % CubesPerStep == 0) {
                    Current = null;
                    return true;
                }
            }

            // Setting State to -1 before cleanup makes any later MoveNext or Dispose a no-op.
            State = -1;
            ((IDisposable)CubeEnumerator).Dispose();
            Owner.HideLoadingScreen();
            Owner.IsLoading(false);
            if (OnComplete != null) {
                OnComplete();
            }
            Owner.onTick(TargetId);
            return false;
        }

        const int CubesPerStep = 50;
    }
}
