/*
 * Tracks unsaved edits to the player's machine and submits them to the server. Block add/remove,
 * grid moves and garage changes bump commandsExecutedCount, while colour changes and paint fills
 * bump colorChangesCount. Entering garage-related screens, leaving the garage in a world switch,
 * or calling SaveThen/ForceSave runs a coroutine that sends either the full machine plus colours
 * (any command edit) or only colours. The completion handlers clear the counters only when no
 * error was raised. isSubmitStarted marks a submission in flight. On quit, unsaved command edits
 * are sent behind a blocking panel and the application exits once the request answers.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using Svelto.Context;
using Svelto.Factories;
using Svelto.IoC;
using Svelto.ServiceLayer;
using Svelto.Tasks;
using UnityEngine;

internal sealed class MothershipSessionController : IWaitForFrameworkDestruction, IWaitForFrameworkInitialization, IInjectionListener
{
    /// <summary>
    /// Synchronized locks on the instance, so concurrent listener adds and removes cannot race on
    /// the multicast delegate field.
    /// </summary>
    [MethodImpl(MethodImplOptions.Synchronized)]
    public void AddMothershipListener(Action<uint> aListener)
    {
        Event_MachineModelSubmittedSuccessfully += aListener;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void RemoveMothershipListener(Action<uint> aListener)
    {
        Event_MachineModelSubmittedSuccessfully -= aListener;
    }

    void IInjectionListener.OnDependenciesInjected()
    {
        // Most dependencies are null-checked, so the controller still works where they are not
        // bound; TaskScheduler and FrameDispatcher are used without a check.
        if (MothershipRepository != null)
        {
            // Additions and removals share one handler, so either counts as one command edit and
            // may start an immediate save.
            MothershipRepository.AddCubeAddedListener(HandleBlockChanged);
            MothershipRepository.AddCubeRemovedListener(HandleBlockChanged);
        }

        TaskScheduler.AddWorldSwitchListener(HandleWorldSwitching);
        if (GuiScreenService != null)
        {
            GuiScreenService.AddScreenChangedListener(HandleGuiScreenChanged);
        }
        if (CubeEvents != null)
        {
            CubeEvents.AddMovedListener(HandleCopyItemsBuildGrid);
        }
        if (ShipSpawnEvents != null)
        {
            ShipSpawnEvents.AddOnColorChanged(HandleColorChanged);
        }
        if (ProfileEvents != null)
        {
            ProfileEvents.AddCompletionListener(HandlePaintFillCompleted);
        }
        // The quit handler is not removed in OnFrameworkDestroyed; HandleQuit unregisters itself
        // on its first call.
        FrameDispatcher.AddQuitHandler(HandleQuit);
    }

    void IWaitForFrameworkInitialization.OnFrameworkInitialized()
    {
        // HandleQuit shows this panel, so it has to exist before a quit with unsaved edits.
        BuildErrorPanel();
    }

    void IWaitForFrameworkDestruction.OnFrameworkDestroyed()
    {
        TaskScheduler.RemoveWorldSwitchListener(HandleWorldSwitching);
        if (GuiScreenService != null)
        {
            GuiScreenService.RemoveScreenChangedListener(HandleGuiScreenChanged);
        }
        if (MothershipRepository != null)
        {
            MothershipRepository.RemoveCubeAddedListener(HandleBlockChanged);
            MothershipRepository.RemoveCubeRemovedListener(HandleBlockChanged);
        }
        if (CubeEvents != null)
        {
            CubeEvents.RemoveMovedListener(HandleCopyItemsBuildGrid);
        }
        if (ShipSpawnEvents != null)
        {
            ShipSpawnEvents.RemoveOnColorChanged(HandleColorChanged);
        }
        if (ProfileEvents != null)
        {
            ProfileEvents.RemoveCompletionListener(HandlePaintFillCompleted);
        }
    }

    [Inject] public BlockPool MothershipRepository { private get; set; }
    [Inject] public IServiceRequestFactory ServiceRequestFactory { private get; set; }
    [Inject] public CubeWorld MachineModelProvider { private get; set; }
    [Inject] public WorldSwitchService TaskScheduler { private get; set; }
    [Inject] public ProfileStore SaveRequirements { private get; set; }
    [Inject] public GridMover CubeEvents { private get; set; }
    [Inject] public CubeColorManager ShipSpawnEvents { private get; set; }
    [Inject] public IFrameworkLifecycle FrameDispatcher { private get; set; }
    [Inject] public IGameObjectFactory GameObjectFactory { private get; set; }
    [Inject] public GameSessionState GuiScreenService { private get; set; }
    [Inject] public PaintFillPropagator ProfileEvents { private get; set; }
    [Inject] public MachineLoadController GarageStateService { private get; set; }
    [Inject] public WeaponOrderManager MachineLoader { private get; set; }

    void HandleWorldSwitching(WorldSwitchMode aMode)
    {
        // The save runs as part of the switch's task list; PendingSaveRoutine decides whether
        // anything is actually sent.
        TaskScheduler.GetWorldSwitchTasks().Add(PendingSaveRoutine());
    }

    void HandleGuiScreenChanged()
    {
        GuiScreens screen = GuiScreenService.GetCurrentScreen();

        // Only these screens trigger a save; any other screen change is ignored.
        if (screen == GuiScreens.Garage || screen == GuiScreens.RobotShop || screen == GuiScreens.PauseMenu ||
            screen == GuiScreens.EnterPlanetDialogue || screen == GuiScreens.CubeDepot || screen == GuiScreens.ForgeScreen ||
            screen == GuiScreens.RecyclerScreen)
        {
            // A save is not started while a machine load is running; GuiScreenRoutine defers it
            // until loading ends.
            if (!GarageStateService.IsLoading())
            {
                // Command edits take precedence because the full submit also sends colours; the
                // colour-only submit runs only when there are no command edits.
                if (commandsExecutedCount > 0)
                {
                    TaskRunner.Instance.Run(SendMothershipRoutine(false));
                }
                else if (colorChangesCount > 0)
                {
                    TaskRunner.Instance.Run(SendPilotRoutine(false));
                }
            }
            else
            {
                TaskRunner.Instance.Run(GuiScreenRoutine(false));
            }
        }
    }

    IEnumerator GuiScreenRoutine(bool isSilent)
    {
        // Polls once per end of frame until the machine load finishes, then applies the same
        // choice as the direct path.
        while (GarageStateService.IsLoading())
        {
            yield return new WaitForEndOfFrame();
        }

        if (commandsExecutedCount > 0)
        {
            yield return SendMothershipRoutine(isSilent);
        }
        else if (colorChangesCount > 0)
        {
            yield return SendPilotRoutine(isSilent);
        }
    }

    void HandleColorChanged()
    {
        colorChangesCount++;
    }

    void HandlePaintFillCompleted()
    {
        colorChangesCount++;
    }

    void HandleCopyItemsBuildGrid(Int3 aPosition)
    {
        commandsExecutedCount++;
    }

    /// <summary>
    /// The callback fires only if the submission finishes without error; on error it is discarded
    /// without being called.
    /// </summary>
    public void SaveThen(Action onSubmissionDone)
    {
        TaskRunner.Instance.Run(FlushSaveRoutine(onSubmissionDone));
    }

    public void ForceSave(Action onSubmissionDone)
    {
        // Passing null counts one command edit, so the flush always sends the full machine. If
        // HandleBlockChanged starts its own submission, FlushSaveRoutine waits for it through
        // isSubmitStarted.
        HandleBlockChanged(null);
        SaveThen(onSubmissionDone);
    }

    IEnumerator FlushSaveRoutine(Action onSubmissionDone)
    {
        // Waits a frame at a time while another submission is in flight, so two submissions never
        // share machineModel, isErrorRaised or the completion delegate.
        while (isSubmitStarted)
        {
            yield return null;
        }

        // A full submit is also forced when the profile has no saved cubes, even with zero counted
        // edits.
        if (commandsExecutedCount > 0 || SaveRequirements.GetSavedCubes().Count == 0)
        {
            Event_MachineModelSubmitCompleted += onSubmissionDone;
            yield return SendMothershipRoutine(false);
        }
        else if (colorChangesCount > 0)
        {
            Event_MachineModelSubmitCompleted += onSubmissionDone;
            yield return SendPilotRoutine(false);
        }
        else if (onSubmissionDone != null)
        {
            onSubmissionDone();
        }
    }

    IEnumerator SendMothershipRoutine(bool isSilent)
    {
        // Sets the state the answer handlers read. isErrorRaised is reset so an earlier failure
        // does not block this one, and the model is exported once so both requests carry the same
        // snapshot.
        isSilentSubmit = isSilent;
        isSubmitStarted = true;
        isErrorRaised = false;
        machineId = GameStaticState.HashKeys[0];
        machineModel = MachineModelProvider.ExportModel();

        // Both requests run in parallel. The yield resumes only after both answer, so
        // HandleSubmitSuccess sees an error flagged by either one.
        ParallelTaskCollection submitTasks = new ParallelTaskCollection();
        submitTasks.Add(CreateMachineSubmitTask(isSilent));
        submitTasks.Add(CreateColorSubmitTask(isSilent));

        yield return submitTasks;

        HandleSubmitSuccess();
    }

    IEnumerator SendPilotRoutine(bool isSilent)
    {
        isSilentSubmit = isSilent;
        isSubmitStarted = true;
        isErrorRaised = false;
        machineId = GameStaticState.HashKeys[0];
        machineModel = MachineModelProvider.ExportModel();

        ParallelTaskCollection submitTasks = new ParallelTaskCollection();
        submitTasks.Add(CreateColorSubmitTask(isSilent));

        yield return submitTasks;

        HandleColorSubmitDone();
    }

    ITask CreateMachineSubmitTask(bool isSilent)
    {
        Utility.Console.Log(ObfuscatedStrings.GetString(1517031370));

        TransmitMachineChangesRequestService submitChangesContainerRequest = ServiceRequestFactory.Create<TransmitMachineChangesRequestService, SubmitMachineChangesInfo>(
            new SubmitMachineChangesInfo(machineModel, MachineLoader.GetWeaponList()));

        // In a non-silent submit, SubmitSuccessful checks the validation code and shows dialogs.
        // In a silent submit, success is only logged, so a failing validation code does not set
        // isErrorRaised; service errors only set the flag.
        if (!isSilent)
        {
            submitChangesContainerRequest.SetAnswer(new ServiceAnswer<SaveMachineResponse>(SubmitSuccessful, SubmitError));
        }
        else
        {
            submitChangesContainerRequest.SetAnswer(new ServiceAnswer<SaveMachineResponse>(
                (res) => { Utility.Console.Log(ObfuscatedStrings.GetString(1517031731)); },
                HandleBuildSubmissionError));
        }

        return submitChangesContainerRequest as ITask;
    }

    ITask CreateColorSubmitTask(bool isSilent)
    {
        Utility.Console.Log(ObfuscatedStrings.GetString(1517031330));

        SaveMachineColorsRequestService submitColorsRequest = ServiceRequestFactory.Create<SaveMachineColorsRequestService, SaveMachineColorsInfo>(
            new SaveMachineColorsInfo(machineId, machineModel.GetColorData()));

        if (!isSilent)
        {
            // In a non-silent submit, a service error on the colour request goes to SubmitError,
            // which shows a dialog.
            submitColorsRequest.SetAnswer(new ServiceAnswer(
                () => { Utility.Console.Log(ObfuscatedStrings.GetString(1517031675)); },
                SubmitError));
        }
        else
        {
            submitColorsRequest.SetAnswer(new ServiceAnswer(
                () => { Utility.Console.Log(ObfuscatedStrings.GetString(1517031623)); },
                HandleBuildSubmissionError));
        }

        return submitColorsRequest as ITask;
    }

    internal void OnGarageChanged()
    {
        // Counts an edit without starting a submission; it is sent on the next trigger.
        commandsExecutedCount++;
    }

    void HandleBlockChanged(Block aBlock)
    {
        commandsExecutedCount++;

        // Submits at once only when the profile store reports pending changes and the world has no
        // pending cubes, then resets the pending count. Otherwise the edit waits for a later
        // trigger.
        if (SaveRequirements.GetPendingChangeCount() > 0u && MachineModelProvider.GetPendingCubes().Count == 0)
        {
            TaskRunner.Instance.Run(SendMothershipRoutine(false));
            SaveRequirements.ResetPendingChanges();
        }
    }

    IEnumerator PendingSaveRoutine()
    {
        // Only a switch away from the garage saves. It saves silently, so no dialogs appear and no
        // completion events fire during the switch.
        if (TaskScheduler.IsSwitchingFromGarage())
        {
            if (commandsExecutedCount > 0)
            {
                yield return SendMothershipRoutine(true);
            }
            else if (colorChangesCount > 0)
            {
                yield return SendPilotRoutine(true);
            }
        }
        else
        {
            // Yields once so the routine is still a valid task that does nothing.
            yield return null;
        }
    }

    void SubmitSuccessful(SaveMachineResponse aResponse)
    {
        Utility.Console.Log(ObfuscatedStrings.GetString(1517031285));

        // The raw response code is cast to the enum; any unlisted value falls to the default
        // branch.
        Mothership.ValidationErrorCode error = (Mothership.ValidationErrorCode)aResponse._errorCode;

        switch (error)
        {
            // Each failure code shows a localized dialog. INSUFFICIENT_CPU passes a different
            // first string id from the other cases.
            case Mothership.ValidationErrorCode.SUCCESS: break;
            case Mothership.ValidationErrorCode.INSUFFICIENT_CUBES: {
                ErrorReporter2.ShowError(new ErrorDialogData(StringTableBase<StringTable>.Instance.GetString(ObfuscatedStrings.GetString(1517031236)),StringTableBase<StringTable>.Instance.GetString(ObfuscatedStrings.GetString(1517031223))), null, true);
                    break;
            }
            case Mothership.ValidationErrorCode.INSUFFICIENT_CPU: {
                    ErrorReporter2.ShowError(new ErrorDialogData(StringTableBase<StringTable>.Instance.GetString(ObfuscatedStrings.GetString(1517031182)),StringTableBase<StringTable>.Instance.GetString(ObfuscatedStrings.GetString(1517031163))), null, true);
                    break;
            }
            case Mothership.ValidationErrorCode.TOO_MANY_WEAPON_TYPES: {
                    ErrorReporter2.ShowError(new ErrorDialogData(StringTableBase<StringTable>.Instance.GetString(ObfuscatedStrings.GetString(1517031236)),StringTableBase<StringTable>.Instance.GetString(ObfuscatedStrings.GetString(1517031135))), null, true);
                    break;
            }
            case Mothership.ValidationErrorCode.INVALID_CUBE_POSITION: {
                    ErrorReporter2.ShowError(new ErrorDialogData(StringTableBase<StringTable>.Instance.GetString(ObfuscatedStrings.GetString(1517031236)),StringTableBase<StringTable>.Instance.GetString(ObfuscatedStrings.GetString(1517031097))), null, true);
                    break;
            }
            case Mothership.ValidationErrorCode.MULTIPLE_PILOT_SEAT: {
                    ErrorReporter2.ShowError(new ErrorDialogData(StringTableBase<StringTable>.Instance.GetString(ObfuscatedStrings.GetString(1517031236)),StringTableBase<StringTable>.Instance.GetString(ObfuscatedStrings.GetString(1517031072))), null, true);
                    break;
            }
            default: {
                    ErrorReporter2.ShowError(new ErrorDialogData(StringTableBase<StringTable>.Instance.GetString(ObfuscatedStrings.GetString(1517031236)),StringTableBase<StringTable>.Instance.GetString(ObfuscatedStrings.GetString(1517031055))), null, true);
                    break;
            }
        }

        // Any non-SUCCESS code marks the submission as failed, so HandleSubmitSuccess keeps the
        // counters and fires no success events.
        if(error != Mothership.ValidationErrorCode.SUCCESS)
        {
            isErrorRaised = true;
        }
    }

    void SubmitError(ServiceBehaviour aResponse)
    {
        // Service-level failure: the flag is set and the error from the service response is shown.
        isErrorRaised = true;

        ErrorReporter2.ShowError(aResponse);
    }

    void HandleBuildSubmissionError(ServiceBehaviour aResponse)
    {
        // Silent failure: only the flag is set, with no UI.
        isErrorRaised = true;
    }

    void HandleSubmitSuccess()
    {
        Utility.Console.Log(ObfuscatedStrings.GetString(1517031026));
        // On success the counters are cleared; on error they stay, so the next trigger retries. A
        // silent success clears them without firing events.
        if (!isErrorRaised)
        {
            if (!isSilentSubmit)
            {
                Event_MachineModelSubmittedSuccessfully(machineId);

                Event_MachineModelSubmitCompleted();
            }

            commandsExecutedCount = 0;
            colorChangesCount = 0;
        }

        // Reset on every path, so callbacks added by FlushSaveRoutine fire at most once and are
        // discarded after an error or a silent submit.
        Event_MachineModelSubmitCompleted = delegate { };

        // Cleared last, which releases any FlushSaveRoutine waiting for this submission.
        isSubmitStarted = false;
    }

    void HandleColorSubmitDone()
    {
        Utility.Console.Log(ObfuscatedStrings.GetString(1517030979));
        if (!isErrorRaised)
        {
            if (!isSilentSubmit)
            {
                Event_MachineModelSubmittedSuccessfully(machineId);

                Event_MachineModelSubmitCompleted();
            }

            // Only the colour counter is cleared; command edits counted during this colour-only
            // submit stay pending.
            colorChangesCount = 0;
        }

        Event_MachineModelSubmitCompleted = delegate { };

        isSubmitStarted = false;
    }

    void HandleQuit()
    {
        FrameDispatcher.RemoveQuitHandler(HandleQuit);

        // Only command edits are saved on quit. Colour-only changes, and quits while a submission
        // is in flight, are not sent here.
        if (commandsExecutedCount > 0 && !isSubmitStarted)
        {
            Utility.Console.Log(ObfuscatedStrings.GetString(1517030927));
            commandsExecutedCount = 0;

            // The panel is shown and keyboard shortcuts are blocked until the request answers. The
            // request is executed directly rather than through the task runner.
            _ErrorPanel.SetActive(true);
            GuiScreenService.SetShortCutMode(ShortCutMode.NoKeyboardInputAllowed);

            MachineModel currentMachineModel = MachineModelProvider.ExportModel();

            TransmitMachineChangesRequestService submitChangesContainerRequest = ServiceRequestFactory.Create<TransmitMachineChangesRequestService, SubmitMachineChangesInfo>(
                new SubmitMachineChangesInfo(currentMachineModel,
                MachineLoader.GetWeaponList()));
            // Both answers end in Application.Quit; a failure is logged and reported with its
            // error body first.
            submitChangesContainerRequest.SetAnswer(new ServiceAnswer<SaveMachineResponse>(HandleQuitSubmitComplete, (aResponse) => {
                Utility.Console.LogError(ObfuscatedStrings.GetString(1517031796) + aResponse.errorBody, true);
                ErrorReporter.Report(ObfuscatedStrings.GetString(1517031796), aResponse.errorBody, null, null);
                Application.Quit(); }));
            submitChangesContainerRequest.Execute();
        }
    }

    void HandleQuitSubmitComplete(SaveMachineResponse aResponse)
    {
        Utility.Console.Log(ObfuscatedStrings.GetString(1517031902));

        Mothership.ValidationErrorCode error = (Mothership.ValidationErrorCode)aResponse._errorCode;

        // A validation failure at quit is only logged, and the quit goes ahead.
        if (error != Mothership.ValidationErrorCode.SUCCESS)
        {
            Utility.Console.LogError(ObfuscatedStrings.GetString(1517031853) + error, true);
        }

        Application.Quit();
    }

    void BuildErrorPanel()
    {
        _ErrorPanel = GameObjectFactory.Build(ObfuscatedStrings.GetString(1517081440));
        _ErrorPanel.name = Localization.Get(ObfuscatedStrings.GetString(1517031751));
        _ErrorPanel.GetComponent<GenericLoadingScreen>().text = Localization.Get(ObfuscatedStrings.GetString(1517081384));
    }

    GameObject _ErrorPanel;
    bool isSilentSubmit;
    bool isSubmitStarted;
    bool isErrorRaised;
    int commandsExecutedCount;
    int colorChangesCount;
    uint machineId;
    MachineModel machineModel;
    /// <summary>
    /// Both delegates start as empty delegates, so invoking them never meets null.
    /// </summary>
    Action<uint> Event_MachineModelSubmittedSuccessfully = delegate { };
    Action Event_MachineModelSubmitCompleted = delegate { };
}
