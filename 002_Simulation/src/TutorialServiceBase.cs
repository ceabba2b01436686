/*
 * Base for tutorial controllers driven by PlayMaker graphs; it registers command nodes for
 * input-mask toggles, dialog messages, object spawning and analytics flags, and data requests that
 * call the server for the tutorial stage, robot and inventory. The load coroutines fetch the
 * server clock and settings, which the analytics node and the completion check read, so they need
 * to run first. Each server call is bracketed by the subclass's PrepareRequest and FinishRequest,
 * and a graph resumes only when a handler assigns results and calls Execute on its request.
 * Subclasses add their own nodes and requests after the base ones.
 */
using System;
using System.Collections;
using PlayMaker;
using Tutorial = PlayMaker.Tutorial;
using Svelto.Factories;
using Svelto.IoC;
using Svelto.ServiceLayer;
using Svelto.Tasks;
using UnityEngine;

internal abstract class TutorialController : ITutorialStatus, ITutorialNodeRegistrar, IPlayMakerRegistrar
{
    /// <summary>
    /// Set only by LoadClockAndSettings on a successful clock reply; if that never succeeds it
    /// stays at its default, so the analytics node sees far more than 24 hours elapsed.
    /// </summary>
    protected DateTime StartTime;

    /// <summary>
    /// Filled by LoadClockAndSettings, with an all-false fallback when the settings call fails;
    /// IsTutorialComplete reads it.
    /// </summary>
    ServiceStatusEvent _tutorialSettings;

    /// <summary>
    /// Receives the show and hide dialog messages built by the dialog nodes.
    /// </summary>
    TutorialObservable _dispatcher;
    IServiceRequestFactory _serviceRequests;
    ShortCutService _stage;
    IGameObjectFactory _gameObjects;
    GameConfiguration _input;
    ConfigProvider _sessions;
    CameraRig _cameraRig;
    ProfileStore _screens;
    CommandBuilder _uiRoot;
    IServiceRequestFactory _analytics;
    PremiumTimeManager _robots;
    InputMaskService _inputMasks;
    LoadingIndicator _tasks;

    public abstract void OnSetup();

    public abstract void OnScreenShown(TutorialScreenBase p);

    public abstract void OnShutdown();

    public abstract bool IsActive();

    /// <summary>
    /// Called before each server-backed request handler issues its call; FinishRequest is its
    /// counterpart on both success and failure.
    /// </summary>
    public abstract void PrepareRequest();

    public abstract void FinishRequest();

    /// <summary>
    /// Called at the end of the base registration with the same callback, so subclass nodes are
    /// registered after the built-in ones.
    /// </summary>
    protected abstract void RegisterNodes(Action<Action<PlayMakerCommandContext>, Type> builds);

    protected abstract void RegisterRequests(Action<Type, Action<IPlayMakerDataRequest>> builds);

    public TutorialController(TutorialObservable dispatcher)
    {
        _dispatcher = dispatcher;
    }

    /// <summary>
    /// Each builds call pairs a handler with the parameter type that identifies its node; the base
    /// set covers dialogs, object spawning, functionality toggles and analytics.
    /// </summary>
    void ITutorialNodeRegistrar.RegisterNodes(Action<Action<PlayMakerCommandContext>, Type> builds)
    {
        builds(RegisterTutorialDialogScreen, typeof(ShowTutorialDialogCommandParameters));
        builds(UnregisterTutorialDialogScreen, typeof(HideTutorialDialogCommandParameters));
        builds(BuildGameObject, typeof(CreateGameObjectWithInjectCommandParameters));

        // Toggle node: reads which feature and an on/off flag, then enables or disables the
        // matching input IDs in their input category; types not listed fall to default and change
        // nothing.
        builds(p =>
        {
            Tutorial.ToggleFunctionalityNodeType toggleFunctionalityNodeType = p.GetInputParameters<Tutorial.ToggleFunctionalityNodeType>();
            bool toggleOn = p.GetInputParameters<bool>();

            switch (toggleFunctionalityNodeType)
            {
            // This case sets the global mask from the flag instead of switching single inputs.
            case Tutorial.ToggleFunctionalityNodeType.RejectKeyboardInputByDefault:
                InputMasks.SetGlobalMask(toggleOn);
                break;
            case Tutorial.ToggleFunctionalityNodeType.CanUseMirrorModeWithKeyboard:
                if (toggleOn)
                    InputMasks.EnableInput(InputMask.UserInputCategory.EditingInputAxis, (int)RaceInput.MoveMirrorPressed);
                else
                    InputMasks.DisableInput(InputMask.UserInputCategory.EditingInputAxis, (int)RaceInput.MoveMirrorPressed);
                break;
            case Tutorial.ToggleFunctionalityNodeType.CanShiftRobotPositionWithKeyboard:
                // Camera editing groups three inputs, so all three switch together.
                if (toggleOn)
                {
                    InputMasks.EnableInput(InputMask.UserInputCategory.EditingInputAxis, (int)RaceInput.MoveEditingCameraPressed);
                    InputMasks.EnableInput(InputMask.UserInputCategory.EditingInputAxis, (int)RaceInput.RotateEditingCameraPressed);
                    InputMasks.EnableInput(InputMask.UserInputCategory.EditingInputAxis, (int)RaceInput.ResetEditingCamera);
                }
                else
                {
                    InputMasks.DisableInput(InputMask.UserInputCategory.EditingInputAxis, (int)RaceInput.MoveEditingCameraPressed);
                    InputMasks.DisableInput(InputMask.UserInputCategory.EditingInputAxis, (int)RaceInput.RotateEditingCameraPressed);
                    InputMasks.DisableInput(InputMask.UserInputCategory.EditingInputAxis, (int)RaceInput.ResetEditingCamera);
                }
                break;
            case Tutorial.ToggleFunctionalityNodeType.CanShowAdvancedBuildInfo:
                if (toggleOn)
                {
                    InputMasks.EnableInput(InputMask.UserInputCategory.EditingInputAxis, (int)RaceInput.ShowRobotStatsBeingHeld);
                    InputMasks.EnableInput(InputMask.UserInputCategory.EditingInputAxis, (int)RaceInput.ShowPartStats);
                }
                else
                {
                    InputMasks.DisableInput(InputMask.UserInputCategory.EditingInputAxis, (int)RaceInput.ShowRobotStatsBeingHeld);
                    InputMasks.DisableInput(InputMask.UserInputCategory.EditingInputAxis, (int)RaceInput.ShowPartStats);
                }
                break;
            case Tutorial.ToggleFunctionalityNodeType.CanDeleteCubesWithRMB:
                if (toggleOn)
                    InputMasks.EnableInput(InputMask.UserInputCategory.BuildModeInputAxis, (int)BuildModeInput.DeleteCubeHoldAxis);
                else
                    InputMasks.DisableInput(InputMask.UserInputCategory.BuildModeInputAxis, (int)BuildModeInput.DeleteCubeHoldAxis);
                break;
            case Tutorial.ToggleFunctionalityNodeType.CanPlaceCubesWithLMB:
                if (toggleOn)
                    InputMasks.EnableInput(InputMask.UserInputCategory.BuildModeInputAxis, (int)BuildModeInput.PlacePartHoldAxis);
                else
                    InputMasks.DisableInput(InputMask.UserInputCategory.BuildModeInputAxis, (int)BuildModeInput.PlacePartHoldAxis);
                break;
            case Tutorial.ToggleFunctionalityNodeType.CanAccessForgeAndRecyclerWithKeyboard:
                if (toggleOn)
                {
                    InputMasks.EnableInput(InputMask.UserInputCategory.GUIShortcutInputAxis, (int)GUIShortcutInput.ShowShopPressed);
                    InputMasks.EnableInput(InputMask.UserInputCategory.GUIShortcutInputAxis, (int)GUIShortcutInput.ShowCraftingPressed);
                }
                else
                {
                    InputMasks.DisableInput(InputMask.UserInputCategory.GUIShortcutInputAxis, (int)GUIShortcutInput.ShowShopPressed);
                    InputMasks.DisableInput(InputMask.UserInputCategory.GUIShortcutInputAxis, (int)GUIShortcutInput.ShowCraftingPressed);
                }
                break;
            case Tutorial.ToggleFunctionalityNodeType.CanOpenInventoryWithKeyboard:
                if (toggleOn)
                    InputMasks.EnableInput(InputMask.UserInputCategory.GUIShortcutInputAxis, (int)GUIShortcutInput.InventoryPressed);
                else
                    InputMasks.DisableInput(InputMask.UserInputCategory.GUIShortcutInputAxis, (int)GUIShortcutInput.InventoryPressed);
                break;
            case Tutorial.ToggleFunctionalityNodeType.CanCloseAnythingWithTheEscapeKey:
                if (toggleOn)
                    InputMasks.EnableInput(InputMask.UserInputCategory.GUIShortcutInputAxis, (int)GUIShortcutInput.BackPressed);
                else
                    InputMasks.DisableInput(InputMask.UserInputCategory.GUIShortcutInputAxis, (int)GUIShortcutInput.BackPressed);
                break;
            case Tutorial.ToggleFunctionalityNodeType.CanGoToTestZoneWithKeyboard:
                if (toggleOn)
                    InputMasks.EnableInput(InputMask.UserInputCategory.WorldSwitchingInputAxis, (int)WorldSwitchingInput.ShowTestEventPressed);
                else
                    InputMasks.DisableInput(InputMask.UserInputCategory.WorldSwitchingInputAxis, (int)WorldSwitchingInput.ShowTestEventPressed);
                break;
            case Tutorial.ToggleFunctionalityNodeType.CanGoToPracticeModeWithKeyboard:
                if (toggleOn)
                    InputMasks.EnableInput(InputMask.UserInputCategory.WorldSwitchingInputAxis, (int)WorldSwitchingInput.ShowLocalEventPressed);
                else
                    InputMasks.DisableInput(InputMask.UserInputCategory.WorldSwitchingInputAxis, (int)WorldSwitchingInput.ShowLocalEventPressed);
                break;
            case Tutorial.ToggleFunctionalityNodeType.CanGoToAnyMultiplayerGameWithKeyboard:
                if (toggleOn)
                    InputMasks.EnableInput(InputMask.UserInputCategory.WorldSwitchingInputAxis, (int)WorldSwitchingInput.ShowMultiplayerGamePressed);
                else
                    InputMasks.DisableInput(InputMask.UserInputCategory.WorldSwitchingInputAxis, (int)WorldSwitchingInput.ShowMultiplayerGamePressed);
                break;
            case Tutorial.ToggleFunctionalityNodeType.CanUseTheGarageSocialOrRobotShopGUIShortcutKeys:
                if (toggleOn)
                    InputMasks.EnableInput(InputMask.UserInputCategory.GUIShortcutInputAxis, (int)GUIShortcutInput.ShowShortcutButtonPressed);
                else
                    InputMasks.DisableInput(InputMask.UserInputCategory.GUIShortcutInputAxis, (int)GUIShortcutInput.ShowShortcutButtonPressed);
                break;
            // Unlike the other cases, on disables the weapon group input and off enables it.
            case Tutorial.ToggleFunctionalityNodeType.FiringDisabledInTestMode:
                if (toggleOn)
                    InputMasks.DisableInput(InputMask.UserInputCategory.SimulationInputAxis, (int)SimulationInput.WeaponGroupPressed);
                else
                    InputMasks.EnableInput(InputMask.UserInputCategory.SimulationInputAxis, (int)SimulationInput.WeaponGroupPressed);
                break;
            default:
                break;
            }
        }, typeof(Tutorial.ToggleFunctionalityNodeInputParameters));

        // Analytics node: logs the named flag as true and saves the first flag only within 24
        // hours of StartTime; for example 23.5 hours elapsed logs true, while 24 or more logs
        // false.
        builds(p =>
        {
            string analyticsEventName = p.GetInputParameters<string>();
            DateTime currentTime = DateTime.UtcNow;
            // If the current time is earlier than StartTime the span is negative, which also
            // counts as under 24 hours.
            TimeSpan timeElapsed = currentTime - StartTime;
            double hoursElapsed = timeElapsed.TotalHours;

            if (hoursElapsed < 24)
            {
                Telemetry.LogFlagChange(analyticsEventName, true);
                Telemetry.SaveFirstFlag();
            }
            else
            {
                Telemetry.LogFlagChange(analyticsEventName, false);
            }
        }, typeof(Tutorial.SendAnalyticEventNodeInputParameters));

        RegisterNodes(builds);
    }

    /// <summary>
    /// Maps five base request types to their handlers, then lets the subclass add more with the
    /// same callback.
    /// </summary>
    void IPlayMakerRegistrar.RegisterRequests(Action<Type, Action<IPlayMakerDataRequest>> builds)
    {
        builds(typeof(GetTutorialStagePlaymakerRequest), FetchTutorialStage);
        builds(typeof(SaveTutorialStagePlaymakerRequest), SaveTutorialStage);
        builds(typeof(ReloadTutorialRobotPlaymakerRequest), ReloadTutorialRobot);
        builds(typeof(ResetTutorialRobotPlaymakerRequest), ResetTutorialRobot);
        builds(typeof(ResetTutorialInventoryPlaymakerRequest), ResetTutorialInventory);
        RegisterRequests(builds);
    }

    /// <summary>
    /// Depends on _tutorialSettings having been loaded by LoadClockAndSettings.
    /// </summary>
    bool ITutorialStatus.IsTutorialComplete()
    {
        if (_tutorialSettings.aajk)
            return true;

        return false;
    }

    [Inject]
    public IServiceRequestFactory ServiceRequests
    {
        protected get { return _serviceRequests; }
        set { _serviceRequests = value; }
    }

    [Inject]
    public ShortCutService Stage
    {
        protected get { return _stage; }
        set { _stage = value; }
    }

    /// <summary>
    /// Read by BuildGameObject to create the spawned objects.
    /// </summary>
    [Inject]
    internal IGameObjectFactory GameObjects
    {
        get { return _gameObjects; }
        set { _gameObjects = value; }
    }

    [Inject]
    internal GameConfiguration Input
    {
        private get { return _input; }
        set { _input = value; }
    }

    [Inject]
    public ConfigProvider Sessions
    {
        protected get { return _sessions; }
        set { _sessions = value; }
    }

    [Inject]
    internal CameraRig CameraRigAccess
    {
        private get { return _cameraRig; }
        set { _cameraRig = value; }
    }

    /// <summary>
    /// Used by ReloadTutorialRobot to defer completion.
    /// </summary>
    [Inject]
    internal ProfileStore ScreenAccess
    {
        get { return _screens; }
        set { _screens = value; }
    }

    [Inject]
    internal CommandBuilder UiRoot
    {
        get { return _uiRoot; }
        set { _uiRoot = value; }
    }

    [Inject]
    internal IServiceRequestFactory Analytics
    {
        private get { return _analytics; }
        set { _analytics = value; }
    }

    [Inject]
    internal PremiumTimeManager Robots
    {
        private get { return _robots; }
        set { _robots = value; }
    }

    /// <summary>
    /// Target of each toggle node case.
    /// </summary>
    [Inject]
    internal InputMaskService InputMasks
    {
        private get { return _inputMasks; }
        set { _inputMasks = value; }
    }

    /// <summary>
    /// Shows and hides the loading screen in both load coroutines.
    /// </summary>
    [Inject]
    internal LoadingIndicator Tasks
    {
        get { return _tasks; }
        private set { _tasks = value; }
    }

    /// <summary>
    /// Shows the loading screen, waits while the analytics request runs through a TaskSequence that
    /// also receives show and hide callbacks, then hides the screen after the sequence ends.
    /// </summary>
    public IEnumerator LoadStage()
    {
        // Only the success or failure of this request is awaited; no result is read.
        var analyticsRequest = ServiceRequests.Create<AnalyticsRequest>();
        TaskService stageTask = new TaskService(analyticsRequest);

        Tasks.ShowLoadingScreen(ObfuscatedStrings.GetString(1517082072), false);

        yield return new TaskSequence(stageTask,
            () => { Tasks.ShowLoadingScreen(ObfuscatedStrings.GetString(1517082072), false); },
            () => { Tasks.HideLoadingScreen(ObfuscatedStrings.GetString(1517082072)); }).GetEnumerator();

        Tasks.HideLoadingScreen(ObfuscatedStrings.GetString(1517082072));
    }

    public IEnumerator LoadClockAndSettings()
    {
        // The screen is shown before both requests start and hidden once after both end, in
        // addition to each sequence's own show and hide callbacks.
        Tasks.ShowLoadingScreen(ObfuscatedStrings.GetString(1517082072), false);

        ParallelTaskCollection parallelTasks = new ParallelTaskCollection();

        var clockRequest = ServiceRequests.Create<ClockRequest>();
        var settingsRequest = ServiceRequests.Create<SettingsRequest>();

        // Typed tasks expose succeeded and result, which are read after the parallel wait.
        TaskService<DateTime> clockTask = new TaskService<DateTime>(clockRequest);
        TaskService<ServiceStatusEvent> settingsTask = new TaskService<ServiceStatusEvent>(settingsRequest);

        var clockRunner = new TaskSequence(clockTask,
            () => { Tasks.ShowLoadingScreen(ObfuscatedStrings.GetString(1517082072), false); },
            () => { Tasks.HideLoadingScreen(ObfuscatedStrings.GetString(1517082072)); });
        var settingsRunner = new TaskSequence(settingsTask,
            () => { Tasks.ShowLoadingScreen(ObfuscatedStrings.GetString(1517082072), false); },
            () => { Tasks.HideLoadingScreen(ObfuscatedStrings.GetString(1517082072)); });

        parallelTasks.Add(clockRunner);
        parallelTasks.Add(settingsRunner);

        // Waits until both the clock and settings sequences have finished, in either order.
        yield return parallelTasks;

        // A failed clock call leaves StartTime unchanged rather than resetting it.
        if (clockTask.succeeded)
            StartTime = clockTask.result;

        // A settings failure falls back to an all-false event, so later reads still have a value.
        if (settingsTask.succeeded)
            _tutorialSettings = settingsTask.result;
        else
            _tutorialSettings = new ServiceStatusEvent(false, false, false);

        Tasks.HideLoadingScreen(ObfuscatedStrings.GetString(1517082072));
    }

    /// <summary>
    /// Spawn node: builds an object from the name string, makes it a root object, places it at the
    /// node's position and rotation, and writes it back into the FSM variable so the graph can use
    /// it.
    /// </summary>
    public void BuildGameObject(PlayMakerCommandContext p)
    {
        // The name, target FSM variable, position and rotation are each read by their type from
        // the node.
        string stringParam = p.GetInputParameters<string>();

        HutongGames.PlayMaker.FsmGameObject fsmGameObject = p.GetInputParameters<HutongGames.PlayMaker.FsmGameObject>();

        GameObject toRet = GameObjects.Build(stringParam);

        // Clearing the parent first makes the object a root, so later moves of its former parent
        // don't carry it along.
        toRet.transform.parent = null;
        toRet.transform.position = p.GetInputParameters<Vector3>();
        toRet.transform.rotation = p.GetInputParameters<Quaternion>();

        fsmGameObject.Value = toRet;
    }

    /// <summary>
    /// Hide message: empty text, zero offset and a true flag, which is what separates it from the
    /// show message.
    /// </summary>
    private void UnregisterTutorialDialogScreen(PlayMakerCommandContext p)
    {
        var hideTutorialDialogMessageData = new TutorialMessageData(string.Empty, 0.0f, true);
        _dispatcher.Dispatch(ref hideTutorialDialogMessageData);
    }

    /// <summary>
    /// Show message: the text string and the millisecond offset come from the node, with the flag
    /// false.
    /// </summary>
    private void RegisterTutorialDialogScreen(PlayMakerCommandContext p)
    {
        string fsmChosenTutorialString = p.GetInputParameters<string>();
        int fsmMsTimeOffSet = p.GetInputParameters<int>();

        var showTutorialDialogMessageData = new TutorialMessageData(fsmChosenTutorialString, fsmMsTimeOffSet, false);
        _dispatcher.Dispatch(ref showTutorialDialogMessageData);
    }

    /// <summary>
    /// Unlike the other handlers this skips PrepareRequest and FinishRequest; the graph resumes
    /// only when the callback passed to ScreenAccess.fsx runs.
    /// </summary>
    private void ReloadTutorialRobot(IPlayMakerDataRequest p)
    {
        ScreenAccess.fsx(() =>
        {
            p.AssignResults(new ReloadTutorialRobotPlaymakerRequestReturn());
            // The result is an empty return object; assigning it and calling Execute is what lets
            // the graph continue.
            p.Execute();
        });
    }

    /// <summary>
    /// Pattern shared by the server-backed handlers: PrepareRequest before the call, FinishRequest
    /// on success or failure, and on success results assigned and Execute called to resume the
    /// graph.
    /// </summary>
    private void ResetTutorialRobot(IPlayMakerDataRequest p)
    {
        PrepareRequest();

        PlayMaker.ResetTutorialRobotRequestInputParameters args = p.GetInputParameters<PlayMaker.ResetTutorialRobotRequestInputParameters>();
        int argTutorialStage = args.stage;

        // Sends the stage number taken from the node; the uint reply is not used.
        var resetTutorialRobot = ServiceRequests.Create<ResetRobotRequest, ResetRobotInput>(new ResetRobotInput(argTutorialStage));
        resetTutorialRobot.SetAnswer(
            new ServiceAnswer<uint>(
                (uint c) =>
                {
                    FinishRequest();
                    p.AssignResults(new ResetTutorialRobotPlaymakerRequestReturn());
                    p.Execute();
                },
                (ServiceBehaviour b) =>
                {
                    // On failure the graph is not resumed; genericFailureFunction ends the request
                    // bracket and throws.
                    genericFailureFunction(b, ObfuscatedStrings.GetString(1517132720));
                }));
        resetTutorialRobot.Execute();
    }

    private void ResetTutorialInventory(IPlayMakerDataRequest p)
    {
        PrepareRequest();

        // Takes no input; only success or failure matters.
        var resetTutorialInventory = ServiceRequests.Create<IRequestMarker3>();
        resetTutorialInventory.SetAnswer(
            new ServiceAnswer<bool>(
                (bool b) =>
                {
                    FinishRequest();
                    p.AssignResults(new ResetTutorialInventoryPlaymakerRequestReturn());
                    p.Execute();
                },
                (ServiceBehaviour b) =>
                {
                    genericFailureFunction(b, ObfuscatedStrings.GetString(1517132774));
                }));
        resetTutorialInventory.Execute();
    }

    private void FetchTutorialStage(IPlayMakerDataRequest p)
    {
        PrepareRequest();

        var fetchTutorialStage = ServiceRequests.Create<GetStageRequest>();
        fetchTutorialStage.SetAnswer(
            new ServiceAnswer<StageResult>(
                (StageResult tutorialStage) =>
                {
                    FinishRequest();
                    // Passes the stage number that the server returned back to the graph.
                    p.AssignResults(new GetTutorialStagePlaymakerRequestResult(tutorialStage.Stage));
                    p.Execute();
                },
                (ServiceBehaviour b) =>
                {
                    genericFailureFunction(b, ObfuscatedStrings.GetString(1517130486));
                }));
        fetchTutorialStage.Execute();
    }

    private void SaveTutorialStage(IPlayMakerDataRequest p)
    {
        // The stage is read before PrepareRequest and handed to the request as a SlotIndex.
        var saveTutorialRequestInputParameters = p.GetInputParameters<PlayMaker.SaveTutorialStagePlaymakerRequestInputParameters>();
        int argTutorialStage = saveTutorialRequestInputParameters.stage;

        PrepareRequest();

        var saveTutorialStage = ServiceRequests.Create<IRequestMarker4>();
        saveTutorialStage.Inject(new SlotIndex(argTutorialStage));
        saveTutorialStage.SetAnswer(
            new ServiceAnswer<bool> (
                (bool a) => {
                    FinishRequest();
                    p.AssignResults(new SaveTutorialStagePlaymakerRequestReturn());
                    p.Execute();
                },
                (ServiceBehaviour b) => {
                    genericFailureFunction(b, ObfuscatedStrings.GetString(1517133016));
                }));
        saveTutorialStage.Execute();
    }

    /// <summary>
    /// Closes the request bracket first so the subclass's FinishRequest runs even though the
    /// exception below ends the callback; it logs the failing service's name, then throws a
    /// TutorialException carrying a localised message.
    /// </summary>
    private void genericFailureFunction(ServiceBehaviour b, string serviceName)
    {
        FinishRequest();
        Utility.Console.Log(ObfuscatedStrings.GetString(1517157347) + serviceName + ObfuscatedStrings.GetString(1517157314));
        throw new TutorialException(StringTableBase<StringTable>.Instance.GetString(ObfuscatedStrings.GetString(1517157278)));
    }

    /// <summary>
    /// Raised by genericFailureFunction from inside the service failure callbacks.
    /// </summary>
    internal sealed class TutorialException : Exception
    {
        public TutorialException(string message) : base(message)
        {
        }
    }
}

internal sealed class StateFlag
{
    public bool IsActive;
}

/// <summary>
/// Carries the stage number in the answer to GetStageRequest.
/// </summary>
internal struct StageResult
{
    public readonly int Stage;

    public StageResult(int stage)
    {
        Stage = stage;
    }
}
