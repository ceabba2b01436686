/*
 * Bridges PlayMaker tutorial states to build-mode services: RegisterRequests binds each request
 * type to a handler that reads a value from an injected service, assigns it as the request result
 * and executes the request, while RegisterNodes binds each node-parameter type to an action that
 * changes tool modes, valid cube locations, cube selection, category visibility, the camera, hints
 * or the tutorial robot. Injected services are read through private getters, and the ghost-cube
 * listener is hooked once injection has finished. The screen reference is set in OnScreenShown and
 * cleared on framework destruction; OnSetup, Show, Hide and IsActive use it without a null check,
 * so they depend on OnScreenShown having run first.
 */
using Mothership;
using Mothership.Inventory;
using System;
using System.Collections.Generic;
using UnityEngine;
using Svelto.Context;
using Svelto.ES.Legacy;
using Svelto.IoC;
using PlayMaker;

internal sealed class TutorialScreenController : TutorialController, IWaitForFrameworkDestruction, IComponent, IInjectionListener, IGuiScreenView
{
    /// <summary>
    /// The hints observable is the one dependency passed through the constructor; the hint-toggle
    /// node dispatches to it.
    /// </summary>
    public TutorialScreenController(TutorialObservable tutorialObservable, BuildModeShortcutHintsObserveable guiHintsObservable) : base(tutorialObservable)
    {
        _guiHintsObservable = guiHintsObservable;
    }

    /// <summary>
    /// Dropping the screen reference makes IsScreenAlive report false after the framework is torn
    /// down.
    /// </summary>
    void IWaitForFrameworkDestruction.OnFrameworkDestroyed()
    {
        _mothershipTutorialScreen = null;
    }

    /// <summary>
    /// Each injected service has a public setter and a private getter, so the container can assign
    /// it while only this class reads it.
    /// </summary>
    [Inject]
    public MothershipSessionController GameState
    {
        private get { return _gameState; }
        set { _gameState = value; }
    }

    [Inject]
    public EditModeService ToolMode
    {
        private get { return _toolMode; }
        set { _toolMode = value; }
    }

    [Inject]
    internal PlatformInfo WorldMode
    {
        private get { return _worldMode; }
        set { _worldMode = value; }
    }

    [Inject]
    internal GhostCubeProvider GhostCubes
    {
        private get { return _ghostCubes; }
        set { _ghostCubes = value; }
    }

    [Inject]
    internal CubeLocationService CubeLocations
    {
        private get { return _cubeLocations; }
        set { _cubeLocations = value; }
    }

    [Inject]
    internal ColorSelectionModel CubeTypeSelection
    {
        private get { return _cubeTypeSelection; }
        set { _cubeTypeSelection = value; }
    }

    [Inject]
    internal CubeCategoryService CubeCategories
    {
        private get { return _cubeCategories; }
        set { _cubeCategories = value; }
    }

    [Inject]
    internal CubeSelector CubeSelectorView
    {
        private get { return _cubeSelectorView; }
        set { _cubeSelectorView = value; }
    }

    [Inject]
    internal CubeHighlightService CubeHighlights
    {
        private get { return _cubeHighlights; }
        set { _cubeHighlights = value; }
    }

    [Inject]
    internal BuildModeProvider ScreenToggles
    {
        private get { return _screenToggles; }
        set { _screenToggles = value; }
    }

    [Inject]
    internal TutorialBayService TutorialBay
    {
        private get { return _tutorialBay; }
        set { _tutorialBay = value; }
    }

    [Inject]
    internal CommandBuilder Commands
    {
        private get { return _commands; }
        set { _commands = value; }
    }

    /// <summary>
    /// Screen-view settings: the tutorial screen keeps the top bar off screen, blocks keyboard
    /// shortcuts, is always visible and ignores pause.
    /// </summary>
    public GuiScreens GetScreenType() { return GuiScreens.MothershipTutorialScreen; }

    public TopBarStyle GetTopBarStyle() { return TopBarStyle.OffScreen; }
    public ShortCutMode GetShortCutMode() { return ShortCutMode.NoKeyboardInputAllowed; }

    public bool IsRealState() { return false; }

    public bool IsLockScreen() { return false; }

    public void SetPauseState(bool isPaused) { }

    public bool IsAlwaysVisible() { return true; }

    public bool IsScreenAlive()
    {
        return _mothershipTutorialScreen != null;
    }

    public ScreenLayer GetLayer() { return ScreenLayer.Default; }

    /// <summary>
    /// Runs after injection because GhostCubes is only set then; the listener keeps the most recent
    /// ghost cube for GetGhostCubePose.
    /// </summary>
    public void OnDependenciesInjected()
    {
        GhostCubes.AddGhostCubeListener(ghostCube =>
        {
            _ghostCube = ghostCube;
        });
    }

    /// <summary>
    /// Reports the last ghost cube's grid position and orientation index, or the origin with index
    /// 0 before any ghost cube has been seen.
    /// </summary>
    public void GetGhostCubePose(ref Vector3 ghostCubePos, ref Int32 ghostCubeRotation)
    {
        if(_ghostCube != null)
        {
            ghostCubePos.Set(_ghostCube.finalGridPos.x, _ghostCube.finalGridPos.y, _ghostCube.finalGridPos.z);
            ghostCubeRotation = CubeCellState.FindOrientationIndex(_ghostCube.rotation);
        }
        else
        {
            ghostCubePos.Set(0, 0, 0);
            ghostCubeRotation = 0;
        }
    }


    /// <summary> These are all commands that can be called by playmaker states as "getters."</summary>
    protected override void RegisterRequests(Action<Type, Action<IPlayMakerDataRequest>> registerCallback)
    {
        // Each handler assigns its result before calling Execute, so the result is already in
        // place when the request completes.
        registerCallback(typeof(CheckHasFilledAllCubeLocationsRequest), request =>
        {
            var totalListOfFinishedCubes = CubeLocations.HasFilledAllListedCubeLocations();
            request.AssignResults(new CheckHasFilledAllCubeLocationsRequestReturn(totalListOfFinishedCubes));
            request.Execute();
        });

        registerCallback(typeof(PlayMaker.Tutorial.CheckActiveScreensRequest), request =>
        {
            // True only while the cube selector is the current screen.
            var activeScreen = Stage.GetCurrentScreen() == GuiScreens.CubeSelector;
            request.AssignResults(new PlayMaker.Tutorial.CheckActiveScreensRequestReturn(activeScreen));
            request.Execute();
        });

        registerCallback(typeof(CheckCurrentSelectedCategoryRequest), request =>
        {
            var category = CubeCategories.CurrentCategory;
            request.AssignResults(new CheckCurrentSelectedCategoryRequestReturn(category));
            request.Execute();
        });

        registerCallback(typeof(GetCurrentCubeSelectedPlaymakerRequest), request =>
        {
            var result = CubeTypeSelection.GetCubeType();

            // The cube type ID becomes a zero-padded eight-digit lowercase hex string; for example
            // 6699 gives 00001a2b, the form the node handlers below parse back with
            // Convert.ToUInt32 in base 16.
            var stringConvertedResult = Convert.ToString(result.ID, 16).PadLeft(8, '0');

            request.AssignResults(new GetCurrentCubeSelectedPlaymakerRequestResult(stringConvertedResult));
            request.Execute();
        });

        // Unlike the other requests, this one assigns no result and executes only after the save
        // completes.
        registerCallback(typeof(SaveTutorialBayPlaymakerRequest), request =>
        {
            SaveTutorialBayState(request);
        });

        registerCallback(typeof(CheckInBuildModeRequest), request =>
        {
            var result = WorldMode.GetWorldSwitchMode() == WorldSwitchMode.BuildMode;
            request.AssignResults(new CheckInBuildModeRequestReturn(result));
            request.Execute();
        });
    }

    /// <summary>These are all commands that can be called by playmaker states as "actions."</summary>
    protected override void RegisterNodes(Action<Action<PlayMakerCommandContext>, Type> registerCallback)
    {
        registerCallback(node =>
        {
            // battleFinished is true when fewer than 24 hours separate now in UTC from StartTime;
            // for example 5 hours gives true and 30 gives false.
            var date = DateTime.UtcNow;
            var hoursFromLastBattle = (date - StartTime).TotalHours;
            var battleFinished = false;
            if (hoursFromLastBattle < 24) { battleFinished = true; }

            var launchIntoTestModeParams = new GameSessionInfo(ObfuscatedStrings.GetString(1517035133), false, GameModeType.TestMode, battleFinished);
            Commands.Build<LaunchTestModeCommand>().Inject(launchIntoTestModeParams).Execute();
        }, typeof(PlayMaker.Tutorial.LaunchIntoTestModeNodeInputParameters));

        registerCallback(node =>
        {
            var buildModeParams = new LobbyRoomOptions(ObfuscatedStrings.GetString(1517081315), false);
            Commands.Build<SubmitRequestCommand>().Inject(buildModeParams).Execute();
        }, typeof(PlayMaker.Tutorial.SwitchIntoBuildModeNodeInputParameters));

        registerCallback(node =>
        {
            ChangeToolModeCommand(node);
        }, typeof(PlayMaker.Tutorial.ChangeToolModeNodeInputParameters));

        registerCallback(node =>
        {
            var isTurningOn = node.GetInputParameters<bool>();

            if (isTurningOn)
            {
                ToolMode.LockPaintState(EditModeService.PaintStateValue.Pick);
            }
            else
            {
                ToolMode.UnlockPaintState(EditModeService.PaintStateValue.Pick);
            }
        }, typeof(PlayMaker.Tutorial.SwitchingLockToolModeInputParameters));

        registerCallback(node =>
        {
            BlockAToolModeCommand(node);
        }, typeof(PlayMaker.Tutorial.BlockAToolModeInputParameters));

        registerCallback(node =>
        {
            // The cast relies on the context being the camera parameter type this action is
            // registered for; parameters 0 and 1 are the position and rotation handed to the
            // camera.
            var node1 = node as PlayMaker.Tutorial.AdjustCameraPositionNodeInputParameters;
            var position = node1.GetInputParameters<Vector3>(0);
            var rotation = node1.GetInputParameters<Vector3>(1);

            WorldMode.SetCameraPositionAndRotation(position, rotation);
        }, typeof(PlayMaker.Tutorial.AdjustCameraPositionNodeInputParameters));

        registerCallback(node =>
        {
            var showHintUI = node.GetInputParameters<bool>();

            BuildModeHintEvent eventToDispatch;
            // Shows or hides the build-mode shortcut hints by dispatching the matching event to
            // the hints observable.
            if (showHintUI) { eventToDispatch = BuildModeHintEvent.ShowHints; } else eventToDispatch = BuildModeHintEvent.HideHints;

            _guiHintsObservable.Dispatch(ref eventToDispatch);

        }, typeof(ToggleShortcutHintsVisibilityCommandParameters));

        registerCallback(node =>
        {
            const float ninetyDegrees = 90;
            const float oneEightyDegrees = 180;
            const float twoSeventyDegrees = 270;
            const float noRotation = 0;
            // orientation and cubeLocation are parallel lists: entry i of each describes the same
            // location, so orientation needs at least as many entries as cubeLocation.
            var orientation = node.GetInputParameters<List<PlayMaker.Tutorial.ValidCubeLocationOrientations>>();
            var cubeLocation = node.GetInputParameters<List<Vector3>>();
            var cubeAs16String = node.GetInputParameters<String>();
            var resetListFirst = node.GetInputParameters<Boolean>();

            // The list is reset only when the node asks for it; otherwise the new locations are
            // added on top of the current list.
            if (resetListFirst)
            {
                CubeLocations.ResetGridSpotCubeNumberList();
            }

            // One cube type, parsed from the hex string, applies to every location in this call;
            // Convert.ToUInt32 throws on text that is not hex or does not fit in 32 bits.
            var numConvert = System.Convert.ToUInt32(cubeAs16String, 16);
            var cubeType = new CubeTypeID(numConvert);
            var angle = noRotation;

            for (int i = 0; i < cubeLocation.Count; i++)
            {
                // angle is reset for each location, so an Any entry gets a zero-degree rotation
                // with anyCube set, and each fixed orientation becomes a turn about the up axis;
                // Orientation_270 gives Quaternion.AngleAxis(270, Vector3.up).
                angle = noRotation;
                var anyCube = false;
                var quaternionRotation = new Quaternion();

                switch (orientation[i])
                {
                    case PlayMaker.Tutorial.ValidCubeLocationOrientations.Orientation_0:
                        angle = noRotation;
                        break;
                    case PlayMaker.Tutorial.ValidCubeLocationOrientations.Orientation_90:
                        angle = ninetyDegrees;
                        break;
                    case PlayMaker.Tutorial.ValidCubeLocationOrientations.Orientation_180:
                        angle = oneEightyDegrees;
                        break;
                    case PlayMaker.Tutorial.ValidCubeLocationOrientations.Orientation_270:
                        angle = twoSeventyDegrees;
                        break;
                    case PlayMaker.Tutorial.ValidCubeLocationOrientations.Any:
                        anyCube = true;
                        break;
                }

                quaternionRotation = Quaternion.AngleAxis(angle, Vector3.up);

                CubeLocations.AddLocationToValidCubesList(cubeLocation[i], quaternionRotation, cubeType, anyCube);

            }
        }, typeof(PlayMaker.Tutorial.SetupValidCubeLocationsListInputParameters));


        registerCallback(node =>
        {
            var cubeAs16String = node.GetInputParameters<String>();
            // Parses the same hex form the current-cube request returns, so a value read by one
            // can be passed to the other.
            var numConvert = System.Convert.ToUInt32(cubeAs16String, 16);
            var cubeType = new CubeTypeID(numConvert);

            CubeTypeSelection.SetCubeType(cubeType);
        }, typeof(PlayMaker.Tutorial.SelectSpecificTypeOfCubeNodeInputParameters));

        registerCallback(node =>
        {
            ToggleCubeAs16Availabilities(node);
        }, typeof(PlayMaker.Tutorial.ToggleCubeCategoryAvailabilitiesNodeInputParameters));

        registerCallback(node =>
        {
            ToggleCubeHighlighting(node);
        }, typeof(PlayMaker.Tutorial.ToggleCubeHighlightingNodeInputParameters));

        registerCallback(node =>
        {
            var requestedCategory = node.GetInputParameters<CubeCategory>();
            var inputBool = node.GetInputParameters<Boolean>();

            CubeCategories.ToggleCategoryVisibility(requestedCategory, true, inputBool);

        }, typeof(PlayMaker.Tutorial.ToggleCategoryHighlightNodeInputParameters));

        // Re-shows the tutorial robot by activating the layout root, building the robot visible
        // and refreshing slots; the hide action below undoes the first two steps.
        registerCallback(node =>
        {
            CubeLayoutRoot.GetInstance().GetRoot().gameObject.SetActive(true);
            Commands.Build<TutorialRobotCommand>().WithHidden(false).Execute();
            ScreenAccess.RefreshSlots(null);
        }, typeof(PlayMaker.Tutorial.RebuildTutorialRobotNodeInputParameters));

        registerCallback(node =>
        {
            CubeLayoutRoot.GetInstance().GetRoot().gameObject.SetActive(false);
            Commands.Build<TutorialRobotCommand>().WithHidden(true).Execute();
        }, typeof(PlayMaker.Tutorial.HideTutorialRobotNodeInputParameters));
    }

    /// <summary>
    /// Shows the loading screen, starts a save and, only in the save callback, hides it and
    /// executes the request, so the request completes only after the save.
    /// </summary>
    private void SaveTutorialBayState(IPlayMakerDataRequest request)
    {
        PrepareRequest();
        GameState.SaveThen(() =>
        {
            FinishRequest();
            request.Execute();
        });
    }

    /// <summary>Highlights a cube in the cube selector.</summary>
    private void ToggleCubeHighlighting(PlayMakerCommandContext playMakerInputParameters)
    {
        var cubeTypeID = playMakerInputParameters.GetInputParameters<CubeTypeID>();
        var highlightOn = playMakerInputParameters.GetInputParameters<Boolean>();

        CubeHighlights.SetTutorialCubeHighlightOn(cubeTypeID, highlightOn);
    }

    /// <summary>
    /// Element i of the array sets the visibility of the category whose enum value is i, so the
    /// array order must follow the CubeCategory values.
    /// </summary>
    private void ToggleCubeAs16Availabilities(PlayMakerCommandContext playMakerInputParameters)
    {
        var categoryBoolOnOffList = playMakerInputParameters.GetInputParameters<Boolean[]>();

        for (int i = 0; i < categoryBoolOnOffList.Length; i++)
        {
            CubeCategories.ToggleCategoryVisibility((CubeCategory)i, categoryBoolOnOffList[i], false);
        }
    }


    private void ChangeToolModeCommand(PlayMakerCommandContext playMakerInputParameters)
    {
        var toolModeYouWantToSwitchTo = playMakerInputParameters.GetInputParameters<EditModeService.PlacementMode>();
        ToolMode.ChangeToolModeForTutorial(toolModeYouWantToSwitchTo);
    }

    private void BlockAToolModeCommand(PlayMakerCommandContext playMakerInputParameters)
    {
        var passedToolMode = playMakerInputParameters.GetInputParameters<EditModeService.PlacementMode>();
        var isTurningToolModeOn = playMakerInputParameters.GetInputParameters<Boolean>();

        if (isTurningToolModeOn)
        {
            ToolMode.EnableToolMode(passedToolMode);
        }
        else
        {
            ToolMode.DisableToolMode(passedToolMode);
        }
    }

    /// <summary>
    /// PrepareRequest and FinishRequest use the same loading-screen key, so the hide matches the
    /// show.
    /// </summary>
    public override void PrepareRequest()
    {
        Tasks.ShowLoadingScreen(ObfuscatedStrings.GetString(1517041325), false);
    }

    public override void FinishRequest()
    {
        Tasks.HideLoadingScreen(ObfuscatedStrings.GetString(1517041325));
    }

    /// <summary>
    /// Reads the screen without a null check, so it needs OnScreenShown to have supplied a screen.
    /// </summary>
    public override bool IsActive()
    {
        return _mothershipTutorialScreen.IsActive();
    }

    /// <summary>
    /// Undoes the screen registration made in OnSetup and restores the tutorial bay.
    /// </summary>
    public override void OnShutdown()
    {
        Stage.UnregisterScreen(GuiScreens.MothershipTutorialScreen);
        TutorialBay.RestoreBay();
    }

    /// <summary>
    /// The as cast leaves the reference null for any other screen type, which IsScreenAlive then
    /// reports as false.
    /// </summary>
    public override void OnScreenShown(TutorialScreenBase screen)
    {
        _mothershipTutorialScreen = screen as MothershipTutorialScreen;
    }

    /// <summary>
    /// Must run after OnScreenShown, since it hides the screen set there; the screen then stays
    /// hidden until Show.
    /// </summary>
    public override void OnSetup()
    {
        ScreenToggles.ToggleMirror(true);
        Stage.RegisterScreen(GuiScreens.MothershipTutorialScreen);
        _mothershipTutorialScreen.HideScreen();
    }

    /// <summary>
    /// Always reports success; like Hide, it needs the screen reference to be set.
    /// </summary>
    public ScreenOpenResult Show()
    {
        _mothershipTutorialScreen.Show();
        return ScreenOpenResult.Success;
    }

    public bool Hide()
    {
        _mothershipTutorialScreen.HideScreen();
        return true;
    }

    /// <summary>
    /// Set by OnScreenShown and cleared when the framework is destroyed.
    /// </summary>
    MothershipTutorialScreen _mothershipTutorialScreen;
    BuildModeShortcutHintsObserveable _guiHintsObservable;
    /// <summary>
    /// Latest ghost cube from the GhostCubes listener; null until the first notification.
    /// </summary>
    GhostCube _ghostCube;
    MothershipSessionController _gameState;
    EditModeService _toolMode;
    PlatformInfo _worldMode;
    GhostCubeProvider _ghostCubes;
    CubeLocationService _cubeLocations;
    ColorSelectionModel _cubeTypeSelection;
    CubeCategoryService _cubeCategories;
    CubeSelector _cubeSelectorView;
    CubeHighlightService _cubeHighlights;
    BuildModeProvider _screenToggles;
    TutorialBayService _tutorialBay;
    CommandBuilder _commands;
}
