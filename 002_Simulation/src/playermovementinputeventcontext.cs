/// <summary>
/// Turns character input events into unreliable OnPlayerInputChanged events carrying the local
/// player's axes, buttons, headlight state and an applied-forces flag. Events are ignored unless
/// lifecycle.IsActive() and targetingService.aanf() both return true. A change in any sent value
/// marks the input dirty, and dirty input is sent at most once per 0.125 s of Unity time. The _last
/// fields hold what was last sent. Axis slots 4 to 7 never trigger a send on their own but, once
/// seen, force a resend after 15 s without one.
/// </summary>
internal sealed class PlayerMovementInputEventContext : Svelto.ES.Legacy.IComponent, ICharacterInputListener, IEditingHandler
{
    private bool _lastButton2;

    private bool _lastButton3;

    private int _lastHorizontal;

    private int _lastVertical;

    private bool _lastHeadLightState;

    private bool _lastForcesApplied;

    private bool _lastButton28;

    private bool _lastButton29;

    private bool _otherInputActive;

    /// <summary>
    /// Stays set across events until a send happens, so a change arriving inside the throttle
    /// window still goes out later.
    /// </summary>
    private bool _inputChanged;

    private bool _forcesAppliedSinceSend;

    private float _lastSendTime;

    private IEventDispatcher _eventDispatcherField;

    private TargetingService _targetingService;

    private CubeActivationController _cubeActivationController;

    private HeadLightController _headLightController;

    private Lifecycle _lifecycle;

    public PlayerMovementInputEventContext()
    {
    }

    [Svelto.IoC.Inject]
    public IEventDispatcher _eventDispatcher
    {
        private get
        {
            return this._eventDispatcherField;
        }
        set
        {
            this._eventDispatcherField = value;
        }
    }

    [Svelto.IoC.Inject]
    public TargetingService targetingService
    {
        private get
        {
            return this._targetingService;
        }
        set
        {
            this._targetingService = value;
        }
    }

    [Svelto.IoC.Inject]
    public CubeActivationController cubeActivationController
    {
        private get
        {
            return this._cubeActivationController;
        }
        set
        {
            this._cubeActivationController = value;
        }
    }

    [Svelto.IoC.Inject]
    public HeadLightController headLightController
    {
        private get
        {
            return this._headLightController;
        }
        set
        {
            this._headLightController = value;
        }
    }

    [Svelto.IoC.Inject]
    public Lifecycle lifecycle
    {
        private get
        {
            return this._lifecycle;
        }
        set
        {
            this._lifecycle = value;
        }
    }

    public void HandleCharacterInput(CharacterInputArgs tEvent)
    {
        if (!this.lifecycle.IsActive() || !this.targetingService.aanf())
        {
            return;
        }
        float num = tEvent.axisValues[0];
        float num2 = tEvent.axisValues[1];
        bool flag = tEvent.axisValues[2] != 0f;
        bool flag2 = tEvent.axisValues[3] != 0f;
        bool flag3 = tEvent.axisValues[4] != 0f;
        bool flag4 = tEvent.axisValues[5] != 0f;
        bool flag5 = tEvent.axisValues[6] != 0f;
        bool flag6 = tEvent.axisValues[7] != 0f;
        bool flag7 = tEvent.axisValues[28] != 0f;
        bool flag8 = tEvent.axisValues[29] != 0f;
        bool flag9 = this.headLightController.GetLightState(this.targetingService.GetLocalPlayerId());
        bool flag10 = this.cubeActivationController.HasForcesApplied();
        // The controller flag is read before the reset. Its value is kept in
        // _forcesAppliedSinceSend, so it survives until the next send.
        this.cubeActivationController.ResetForcesApplied();
        int num3 = 0;
        int num4 = 0;
        // Axes are reduced to their sign for change detection, so a change in size alone, such as
        // 0.4 to 0.9, does not mark the input dirty. The packet still carries the raw values.
        if (num > 0f)
        {
            num3 = 1;
        }
        else if (num < 0f)
        {
            num3 = -1;
        }
        if (num2 > 0f)
        {
            num4 = 1;
        }
        else if (num2 < 0f)
        {
            num4 = -1;
        }
        if (num3 != this._lastHorizontal)
        {
            this._inputChanged = true;
        }
        else if (num4 != this._lastVertical)
        {
            this._inputChanged = true;
        }
        else if (flag != this._lastButton2)
        {
            this._inputChanged = true;
        }
        else if (flag2 != this._lastButton3)
        {
            this._inputChanged = true;
        }
        else if (flag9 != this._lastHeadLightState)
        {
            this._inputChanged = true;
        }
        else if (flag10 != this._lastForcesApplied)
        {
            this._inputChanged = true;
        }
        else if (flag7 != this._lastButton28)
        {
            this._inputChanged = true;
        }
        else if (flag8 != this._lastButton29)
        {
            this._inputChanged = true;
        }
        this._forcesAppliedSinceSend |= flag10;
        if (flag3 || flag4 || flag5 || flag6)
        {
            this._otherInputActive = true;
        }
        // For example, with a slot from 4 to 7 held and a last send at 10 s, any event after 25 s
        // resends even if nothing else changed.
        if (this._otherInputActive && UnityEngine.Time.time - this._lastSendTime > 15f)
        {
            this._inputChanged = true;
        }
        // A change inside the 0.125 s window stays pending and is sent with the values of a later
        // event.
        if (this._inputChanged && UnityEngine.Time.time - this._lastSendTime > 0.125f)
        {
            this._inputChanged = false;
            this._otherInputActive = false;
            this._lastSendTime = UnityEngine.Time.time;
            // The packet carries the raw axes and the forces accumulated since the last send, not
            // just this event's flag.
            ControlStatePacket payload = new ControlStatePacket(this.targetingService.GetLocalPlayerId(), new AimState(num, num2, flag, flag2, flag9, flag7, flag8), new BoolFlag(this._forcesAppliedSinceSend));
            this._eventDispatcher.SendUnreliableEvent(Network.Events.NetworkEvent.OnPlayerInputChanged, payload);
            // The last-sent values are updated only on a send, so later events are compared with
            // what was actually sent.
            this._lastButton2 = flag;
            this._lastButton3 = flag2;
            this._lastHorizontal = num3;
            this._lastVertical = num4;
            this._lastForcesApplied = flag10;
            this._lastHeadLightState = flag9;
            this._lastButton28 = flag7;
            this._lastButton29 = flag8;
            this._forcesAppliedSinceSend = false;
        }
    }
}
