/*
 * Toggles a minimap ping mode from one input axis. While the axis is positive, it opens the ping
 * context, enables pinging, shows the map, enters the purchase flow and sets the ping cursor,
 * re-arming a close timer each time. Once the axis drops, grid ping mode ends at once, but the
 * context closes only after Tick has run the timer out. Injected hubs switch pinging off on any
 * HUD visibility change or on an id update for the controlled machine, and back on when the
 * step-skipped event reports that machine's slot.
 */
using System;
using Fabric;
using Svelto.ES.Legacy;
using Svelto.IoC;
using Svelto.Ticker;
using UnityEngine;

sealed class MinimapPingController : IEngine, IInjectionListener, ITickable
{
    MinimapView2 _minimapComponent;
    IModeListener _hierarchyComponent;
    Vector2 _pixelOffset;
    /// <summary>
    /// Time left, in Tick's delta units, before a release may close the context. It is reset from
    /// the view while the axis is held, reduced by Tick, and only compared against zero.
    /// </summary>
    float closeTime = 0f;

    /// <summary>
    /// _isPingContextOpen tracks the ping context, _isGridPingActive the map, cursor and
    /// purchase-flow mode, and _isZoomPingActive whether the minimap was already zoomed when the
    /// context opened.
    /// </summary>
    bool _isPingContextOpen = false;
    bool _isGridPingActive = false;
    bool _isZoomPingActive = false;
    float _scaledWiidth;
    /// <summary>
    /// Starts true; while it is false, HandleInput ignores input entirely, including releases.
    /// </summary>
    bool _gameCanPing = true;

    IPurchaseFlow _purchaseFlow;
    TutorialEventHub _tutorialEventHub;
    MachineEventRelay _machineEventRelay;
    TargetingService _targetingService;
    HudPresenter _hudPresenter;

    [Inject] IPurchaseFlow purchaseFlow { get { return _purchaseFlow; } set { _purchaseFlow = value; } }
    [Inject] TutorialEventHub tutorialEventHub { get { return _tutorialEventHub; } set { _tutorialEventHub = value; } }
    [Inject] MachineEventRelay machineEventRelay { get { return _machineEventRelay; } set { _machineEventRelay = value; } }
    [Inject] TargetingService targetingService { get { return _targetingService; } set { _targetingService = value; } }
    [Inject] HudPresenter hudPresenter { get { return _hudPresenter; } set { _hudPresenter = value; } }

    /// <summary>
    /// The handlers registered here use the view and mode listener supplied through Add, so those
    /// components must be present before events or input reach them.
    /// </summary>
    void IInjectionListener.OnDependenciesInjected()
    {
        tutorialEventHub.AddStepSkippedListener(new Action<SlotData>(OnReadyForPlay));
        machineEventRelay.AddOnIdUpdated(new Action<int>(OnInProgress));
        hudPresenter.AddVisibilityChangedListener(new Action<bool>(OnHudVisibilityChanged));
    }

    public System.Type[] AcceptedComponents()
    {
        return new System.Type[]{
            typeof(MinimapView2),
            typeof(StatusSource),
            typeof(IModeListener),
        };
    }

    public void Add(IComponent component)
    {
        if (component is MinimapView2) {
            _minimapComponent = (component as MinimapView2);
            // The view's pixel offset and scaled half size are cached when the view arrives.
            _pixelOffset = _minimapComponent.GetPixelOffset();
            _scaledWiidth = _minimapComponent.GetScaledHalfMapSize();
        } else if (component is IModeListener)
        {
            _hierarchyComponent = (component as IModeListener);
        } else if (component is StatusSource)
        {
            (component as StatusSource).AddInputListener(new Action<CharacterInputArgs>(OnInput));
        }
    }

    public void Remove(IComponent component)
    {
        if (component is MinimapView2) {
            _minimapComponent = null;
        } else if (component is IModeListener)
        {
            _hierarchyComponent = null;
        } else if (component is StatusSource)
        {
            (component as StatusSource).RemoveInputListener(new Action<CharacterInputArgs>(OnInput));
        }
    }

    public void Tick(float delta)
    {
        // closeTime can go below zero; HandleInput only compares it against zero.
        if (closeTime > 0f) { closeTime -= delta; }
    }

    void OnInput(CharacterInputArgs input)
    {
        HandleInput(input);
    }

    void HandleInput(CharacterInputArgs input)
    {
        // Only the sign of axis slot 15 matters: a positive value keeps ping mode on.
        float pingAxis = input.axisValues[15];
        if (_gameCanPing)
        {
            if (pingAxis > 0f)
            {
                // The opening sound and context opening happen once per hold, because the flags
                // stop repeats on later positive inputs.
                if (!_isPingContextOpen)
                {
                    SetPingContext(true);
                    EventManager.Instance.PostEvent(ObfuscatedStrings.GetString(1517143383), EventAction.PlaySound);
                    _isPingContextOpen = true;
                }
                if (!_isGridPingActive)
                {
                    _minimapComponent.SetCanPing(true);
                    _hierarchyComponent.SetMode(MMode.ShowMap);
                    purchaseFlow.Enter();
                    Cursor.SetCursor(_minimapComponent.GetPingMouseCursor(), Vector2.zero, CursorMode.Auto);
                    _isGridPingActive = true;
                }
                // Re-armed on every positive input, so the context closes no earlier than the
                // view's close time after the last held input, and only on an input that arrives
                // after that.
                closeTime = _minimapComponent.GetCloseTime();
            }
            else
            {
                if (_isPingContextOpen && closeTime <= 0f)
                {
                    SetPingContext(false);
                    EventManager.Instance.PostEvent(ObfuscatedStrings.GetString(1517143358), EventAction.PlaySound);
                    _isPingContextOpen = false;
                }
                // Grid ping mode ends on the first non-positive input, regardless of the timer.
                if (_isGridPingActive)
                {
                    _minimapComponent.SetCanPing(false);
                    _hierarchyComponent.SetMode(MMode.HideMap);
                    purchaseFlow.Exit();
                    Cursor.SetCursor(_minimapComponent.GetDefaultMouseCursor(), Vector2.zero, CursorMode.Auto);
                    _isGridPingActive = false;
                }
            }
        }
    }

    void OnReadyForPlay(SlotData slot)
    {
        if (slot.id == targetingService.GetControlledMachineId())
        {
            _gameCanPing = true;
        }
    }

    /// <summary>
    /// Opening with the minimap unzoomed toggles it and clears _isZoomPingActive, while opening
    /// when already zoomed sets it. Closing toggles the minimap back only when _isZoomPingActive is
    /// false, so a zoom made by the ping is undone and an existing zoom is kept.
    /// </summary>
    void SetPingContext(bool open)
    {
        _minimapComponent.SetIsPingContextActive(open);

        if (_minimapComponent.GetIsMinimapZoomed() == false && _minimapComponent.GetIsPingContextActive() == true)
        {
            _minimapComponent.ToggleMinimap();
            _isZoomPingActive = false;
        }

        else if (_minimapComponent.GetIsPingContextActive() == true ){
            _isZoomPingActive = true;
        }

        if (_isZoomPingActive == false && _minimapComponent.GetIsPingContextActive() == false) {
            _minimapComponent.ToggleMinimap();
        }
    }

    void OnInProgress(int currentMachineId) {
        StartMouseListening(currentMachineId);
    }

    void StartMouseListening(int currentMachineId){
        // Only an update for the controlled machine counts. It disables pinging and leaves grid
        // ping mode without touching the context, sound or cursor.
        if (currentMachineId == targetingService.GetControlledMachineId()) {
            _gameCanPing = false;
            if (_isGridPingActive) {
                _minimapComponent.SetCanPing(false);
                _hierarchyComponent.SetMode(MMode.HideMap);
                purchaseFlow.Exit();
                _isGridPingActive = false;
            }
        }
    }

    void OnHudVisibilityChanged(bool visible)
    {
        // Either visibility value disables pinging; if grid ping mode is on, it is left as on a
        // release, cursor included.
        _gameCanPing = false;
        if (_isGridPingActive) {
            _minimapComponent.SetCanPing(false);
            _hierarchyComponent.SetMode(MMode.HideMap);
            purchaseFlow.Exit();
            Cursor.SetCursor(_minimapComponent.GetDefaultMouseCursor(), Vector2.zero, CursorMode.Auto);
            _isGridPingActive = false;
        }
    }
}
