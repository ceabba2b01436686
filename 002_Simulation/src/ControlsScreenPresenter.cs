/*
 * Drives a control-remapping screen. Show hands the screen two callbacks: one starts capturing
 * input for a controller/action slot, and the other assigns a named element straight away. Show
 * then fills the screen from the binding builder. While a capture is pending, Tick polls the
 * CapturedInput; once input arrives, it is written into the selected slot, the press-any-key
 * dialog is closed and the screen repopulated. Confirm, Cancel and Reset save, reload or delete
 * the stored control map. OnFrameworkInitialized must run before Show, because it creates the
 * storage and builder that Show and PopulateControls use.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Svelto.Context;
using Svelto.DataStructures;
using Svelto.ES.Legacy;
using Svelto.IoC;
using Svelto.Ticker;

sealed class ControlsScreenPresenter : IWaitForFrameworkInitialization, IComponent, ITickable, IGuiScreenView
{
    public ControlsScreen Screen;
    /// <summary>
    /// True from BeginRebind until StopListeningForButtons; it gates Tick and stops a second rebind
    /// from starting while one is pending.
    /// </summary>
    bool isListeningForButton = false;
    ControlMapStorageBase controlMapStorage;
    InputBindingBuilder inputBindingBuilder;
    CapturedInput capturedInput;
    /// <summary>
    /// Keyed by controller id and replaced wholesale by PopulateControls; the callbacks and
    /// AssignIdentifierToMapping index it directly, so an unknown id throws KeyNotFoundException.
    /// </summary>
    Dictionary<int, PlayerSlotData> mappings = new Dictionary<int, PlayerSlotData>();
    Dictionary<string, string> mouseFriendlyNames = new Dictionary<string, string>();
    Dictionary<string, string> joystickFriendlyNames = new Dictionary<string, string>();
    /// <summary>
    /// -1 in both ids means no slot is selected.
    /// </summary>
    int selectedControllerId = -1;
    int selectedActionId = -1;
    /// <summary>
    /// Starts as a no-op delegate that is never removed, so Show can invoke it without a null check
    /// even when no listener is registered.
    /// </summary>
    Action refreshDelegate = delegate () {  };

#region IWaitForFrameworkInitialization

    /// <summary>
    /// Synchronized locks on this instance, so concurrent adds and removes do not lose updates to
    /// the multicast delegate.
    /// </summary>
    [MethodImpl(MethodImplOptions.Synchronized)]
    public void AddRefreshListener (Action aAction)
    {
        refreshDelegate += aAction;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void RemoveRefreshListener (Action aAction)
    {
        refreshDelegate -= aAction;
    }

    /// <summary>
    /// Loads the stored map; if Exists then reports no stored file, Save writes the current map so
    /// a file exists from then on.
    /// </summary>
    void IWaitForFrameworkInitialization.OnFrameworkInitialized ()
    {
        controlMapStorage = new ControlMapStorage();
        inputBindingBuilder = new InputBindingBuilder();

        controlMapStorage.Load();
        if (!controlMapStorage.Exists())
        {
            controlMapStorage.Save();
        }
    }

    [Inject]
    internal GameSessionState Router
    {
        private get
        {
            return _router;
        }
        set
        {
            _router = value;
        }
    }
    private GameSessionState _router;

    [Inject]
    internal ActionBroadcaster Stack
    {
        private get
        {
            return _stack;
        }
        set
        {
            _stack = value;
        }
    }
    private ActionBroadcaster _stack;

#endregion

#region IGuiScreenView

    public GuiScreens GetScreenType() { return GuiScreens.ControlsScreen; }
    public TopBarStyle GetTopBarStyle() { return TopBarStyle.OffScreen; }
    public ShortCutMode GetShortCutMode() { return ShortCutMode.OnlyEsc; }
    public bool UseFullscreenBlur { get { return true; } }

    public bool GameIsPaused
    {
        get
        {
            return false;
        }
    }
    public bool IsTransparent { get { return false; } }
    public void OnFocusChanged(bool hasFocus) { }
    public ScreenLayer GetLayer() { return ScreenLayer.Default; }

    /// <summary>
    /// The name maps are refreshed first because the assign callback below looks keyMapId up in
    /// them.
    /// </summary>
    public ScreenOpenResult Show()
    {
        mouseFriendlyNames = inputBindingBuilder.GetMouseNameMap();
        joystickFriendlyNames = inputBindingBuilder.GetJoystickNameMap();

        Screen.Show(
            delegate (int controllerId, int actionId, InputAssignmentButton.InputDevice device)
            {
                // Clicks are ignored while a capture is pending, so the selected ids cannot change
                // mid-capture.
                if (isListeningForButton)
                    return;

                ControllerBinding controllerBinding = mappings[controllerId].Slots[actionId];
                // Slots without a controller map cannot be rebound, so the click does nothing.
                if (!controllerBinding.HasControllerMap())
                    return;

                BeginRebind(controllerId, actionId, device);
            },
            delegate (int controllerId, int actionId, InputAssignmentButton.InputDevice device, string keyMapId)
            {
                // Clears the slot, then assigns the friendly name for keyMapId; if there is none,
                // the raw keyMapId is used and an error logged. For example, a mouse keyMapId
                // missing from mouseFriendlyNames is stored under its own id.
                mappings[controllerId].Slots[actionId].ClearBinding();
                string elementIdentifierFriendlyName = string.Empty;
                if (device == InputAssignmentButton.InputDevice.Mouse)
                {
                    if (!mouseFriendlyNames.TryGetValue(keyMapId, out elementIdentifierFriendlyName))
                    {
                        elementIdentifierFriendlyName = keyMapId;
                        Utility.Console.LogError(string.Format(ObfuscatedStrings.GetString(1517077663), keyMapId), true);
                    }
                }
                else
                {
                    if (!joystickFriendlyNames.TryGetValue(keyMapId, out elementIdentifierFriendlyName))
                    {
                        elementIdentifierFriendlyName = keyMapId;
                        Utility.Console.LogError(string.Format(ObfuscatedStrings.GetString(1517077622), keyMapId), true);
                    }
                }

                mappings[controllerId].Slots[actionId].AssignElement(elementIdentifierFriendlyName, InputBindingBuilder.ToControllerType(device));
                PopulateControls();
            }
        );

        // Listeners added through AddRefreshListener run before the controls are reset and
        // populated.
        refreshDelegate();

        // Clears any selection or pending capture left from an earlier showing, then populates.
        ResetControls();

        // Registered on every Show and removed in Hide, so Show and Hide must alternate or the
        // handlers are added twice.
        InputSystem.GetInstance().AddControllerConnectedListener(OnControllerConnected);
        InputSystem.GetInstance().AddControllerDisconnectedListener(OnControllerDisconnected);

        return ScreenOpenResult.KEEP_SCREEN;
    }

    public bool Hide()
    {
        InputSystem.GetInstance().RemoveControllerConnectedListener(OnControllerConnected);
        InputSystem.GetInstance().RemoveControllerDisconnectedListener(OnControllerDisconnected);

        Screen.Hide();
        return true;
    }

    /// <summary>
    /// Screen may not be assigned yet, in which case the screen counts as inactive.
    /// </summary>
    public bool IsActive()
    {
        if (Screen == null)
            return false;

        return Screen.IsActive();
    }

    /// <summary>
    /// A controller change can alter the bindings, so any pending capture is dropped and the list
    /// rebuilt.
    /// </summary>
    void OnControllerConnected()
    {
        StopListeningForButtons();
        PopulateControls();
    }

    void OnControllerDisconnected()
    {
        StopListeningForButtons();
        PopulateControls();
    }

    void ResetControls()
    {
        selectedControllerId = -1;
        selectedActionId = -1;
        isListeningForButton = false;

        PopulateControls();
    }

#endregion

    /// <summary>
    /// Takes fresh bindings and element name lists from the builder each time, so earlier
    /// references to mappings slots become stale.
    /// </summary>
    void PopulateControls()
    {
        mappings = inputBindingBuilder.GetPlayerBindings();

        FasterList<string> mouseAxisNames = inputBindingBuilder.GetMouseAxisNames();
        FasterList<string> mouseButtonNames = inputBindingBuilder.GetMouseButtonNames();
        FasterList<string> joystickAxisNames = inputBindingBuilder.GetJoystickAxisNames();
        FasterList<string> joystickButtonNames = inputBindingBuilder.GetJoystickButtonNames();

        Screen.Populate(mappings, mouseAxisNames, joystickAxisNames, mouseButtonNames, joystickButtonNames);
    }

    public void HandleButton(ButtonType aButtonType)
    {
        switch (aButtonType)
        {
            // Confirm saves before broadcasting, so listeners see the saved map.
            case ButtonType.Confirm:
                controlMapStorage.Save();
                Stack.Broadcast();
                Router.CloseCurrentScreen(true);
                break;
            case ButtonType.Cancel:
                // Cancel reloads the stored map instead of saving, then closes the screen.
                controlMapStorage.Load();
                Router.CloseCurrentScreen(true);
                break;
            case ButtonType.Reset:
                // Reset deletes the stored file and stays on the screen, repopulating from
                // whatever the builder now reports.
                controlMapStorage.DeleteFile();
                Stack.Broadcast();
                PopulateControls();
                break;
        }
    }

    /// <summary>
    /// Creates a CapturedInput for the device's controller type and stores which slot it should
    /// fill; Tick finishes the job.
    /// </summary>
    public void BeginRebind(int aControllerId, int aActionId, InputAssignmentButton.InputDevice aDevice)
    {
        capturedInput = new CapturedInput(InputBindingBuilder.ToControllerType(aDevice));

        selectedControllerId = aControllerId;
        selectedActionId = aActionId;
        isListeningForButton = true;

        Screen.SetPressAnyKeyDialogActive(true);
    }       

    public void Tick(float aDeltaTime)
    {
        // Nothing happens per tick unless a capture is pending.
        if (!isListeningForButton)
            return;

        ListenForButtons(aDeltaTime);
    }

    void ListenForButtons(float aDeltaTime)
    {
        // Polled each tick until HasCaptured returns true; no time limit is applied here.
        if (capturedInput.HasCaptured())
        {
            AssignIdentifierToMapping();
        }
    }

    void AssignIdentifierToMapping()
    {
        // The slot is cleared first, so afterwards it holds only the captured element.
        mappings[selectedControllerId].Slots[selectedActionId].ClearBinding();
        mappings[selectedControllerId].Slots[selectedActionId].AssignElement(capturedInput);

        StopListeningForButtons();
        PopulateControls();
    }

    /// <summary>
    /// Returns to the idle state used by ResetControls and hides the press-any-key dialog.
    /// </summary>
    void StopListeningForButtons()
    {
        selectedControllerId = -1;
        selectedActionId = -1;
        isListeningForButton = false;

        Screen.SetPressAnyKeyDialogActive(false);
    }
}
