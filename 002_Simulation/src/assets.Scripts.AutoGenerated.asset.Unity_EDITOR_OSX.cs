/*
 * Groups several gameplay services wired through Svelto injection. FsmRegistry keeps a list of
 * registered PlayMaker state machines and sends events and bool variable values to each of them.
 * HeadLightController keeps one toggle state, one input source and one listener delegate per
 * player key, and each Tick turns input into state changes and listener calls. The two commands
 * share a pattern: Inject stores a parameter and returns the command, then Execute uses it, so
 * Inject must run first. The remaining classes return fixed answers or pass their arguments on to
 * a base class or service.
 */
#pragma warning disable 0109
using System;

internal sealed class FsmRegistry : Svelto.Context.IWaitForFrameworkDestruction, IFsmRegistry
{
    /// <summary>
    /// Pairs a registered state machine with the config it was registered with; Unregister matches
    /// entries by the Fsm field only.
    /// </summary>
    struct FsmEntry
    {
        public PlayMakerFSM Fsm;
        public PlayMaker.PlayMakerFSMConfig config;
    }

    // Svelto.Context.IWaitForFrameworkDestruction
    void Svelto.Context.IWaitForFrameworkDestruction.OnFrameworkDestroyed()
    {
        // Dropping the list lets late Unregister calls from objects destroyed afterwards skip
        // their work; SendEvent and setBoolVariableValue have no such check, so they must not run
        // after this point.
        _fsmInfo = null;
    }
    
    private Svelto.DataStructures.FasterList<FsmEntry> _fsmInfo = new Svelto.DataStructures.FasterList<FsmEntry>();

    /// <summary>
    /// No duplicate check is made: registering the same machine twice adds two entries, and each
    /// Unregister call removes only one of them.
    /// </summary>
    public void Register(PlayMakerFSM fsm, PlayMaker.PlayMakerFSMConfig config)
    {
        FsmEntry fsmInfo;
        
        fsmInfo = new FsmEntry();
        fsmInfo.Fsm = fsm;
        fsmInfo.config = config;
        
        _fsmInfo.Add(fsmInfo);
    }

    public void Unregister(PlayMakerFSM fsm)
    {
        // The 'if' is necessary because in OnFrameworkDestroyed we remove all the objects before their
        // OnDestroy gets called
        if (_fsmInfo != null)
        {
            for (var i = 0; i < _fsmInfo.Count; ++i)
            {
                if (_fsmInfo[i].Fsm == fsm)
                {
                    // Returns right after the first match, so the loop never continues over
                    // indices that the removal has just changed.
                    _fsmInfo.UnorderredRemoveAt(i);
                    return;
                }
            }
        }
    }

    public void SendEvent(MachineEventType @event, string matchName)
    {
        string eventName;
        
        // The event name is the enum member's name, then a looked-up separator string, then the
        // match name, so machines must listen for that exact combined name.
        eventName = FastConcatUtility.FastConcat(@event.ToString(), ObfuscatedStrings.GetString(1517064039), matchName);
        for (int i = 0; i < _fsmInfo.Count; ++i)
        {
            // Every registered machine receives the same event, in list order.
            _fsmInfo[i].Fsm.SendEvent(eventName);
        }
    }

    public void setBoolVariableValue(string variableName, bool value)
    {
        for (int i = 0; i < _fsmInfo.Count; ++i)
        {
            _fsmInfo[i].Fsm.FsmVariables.GetFsmBool(variableName).Value = value;
        }
    }
}

internal sealed class HeadLightController : IInjectionListener, Svelto.Ticker.ITickable, Svelto.Ticker.ITickableBase
{
    /// <summary>
    /// Set by _addLocalPlayer; Tick uses it to pick which input is handled as a press-to-toggle
    /// button instead of a mirrored state.
    /// </summary>
    int _localPlayerKey;
    /// <summary>
    /// Latch that stays true while the local toggle input is held, so one long press flips the
    /// light only once.
    /// </summary>
    bool _canToggleHeadLight;

    System.Collections.Generic.Dictionary<int, bool> toggleStates = new System.Collections.Generic.Dictionary<int, bool>();
    System.Collections.Generic.Dictionary<int, CubeVisual> inputStates = new System.Collections.Generic.Dictionary<int, CubeVisual>();
    System.Collections.Generic.Dictionary<int, System.Action<bool>> headLightSwitchEvents = new System.Collections.Generic.Dictionary<int, System.Action<bool>>();

    // IWaitForFrameworkInitialization
    void IInjectionListener.OnDependenciesInjected()
    {
        // Whenever Registry raises this callback with an index, that index becomes the local
        // player key.
        Registry.AddOnScoreChanged(new System.Action<int>(_addLocalPlayer));
        GameEvents.AddStepStartedListener(delegate(SlotData slotData)
        {
            // Players with remote inputs use the first one; without any, the key still gets toggle
            // and listener entries but no input, so Tick never visits it.
            if (slotData.icon.RemoteInputs != null)
            {
                _updatePlayerHeadLight(slotData.id, slotData.icon.RemoteInputs[0]);
            }
            else
            {
                _updatePlayerHeadLight(slotData.id, null);
            }
        });
    }
    [Svelto.IoC.Inject]
    public TargetLinkIndex TargetMapper { private get; set; }

    [Svelto.IoC.Inject]
    public PlayerSpawner2 Registry { private get; set; }

    [Svelto.IoC.Inject]
    public TutorialEventHub GameEvents { private get; set; }

    [Svelto.IoC.Inject]
    public TargetRegistry TargetResolver { private get; set; }

    void _addLocalPlayer(int index)
    {
        _localPlayerKey = index;
        
        // Resolves the index to a secondary value, then to a scene object, then to the input
        // wrapper somewhere in its children; a missing wrapper passes null.
        var target = TargetMapper.GetSecondaryValue(Simulation.Hardware.Weapons.TargetType.Player, index);
        var gameObject = TargetResolver.GetObject(Simulation.Hardware.Weapons.TargetType.Player, target); 
        var inputWrapper = gameObject.GetComponentInChildren<MachineInputWrapper>();
        _updatePlayerHeadLight(index, inputWrapper);
    }

    void _updatePlayerHeadLight(int key, CubeVisual inputWrapper)
    {
        // A null input leaves any input already stored for this key in place.
        if (inputWrapper != null)
        {
            inputStates[key] = inputWrapper;
        }
        
        toggleStates[key] = true;
        // Each call resets the light to on and replaces the listener delegate with an empty one,
        // so listeners added earlier for this key are dropped.
        headLightSwitchEvents[key] = delegate {};
    }

    public void AddLightListener(Simulation.HeadLightSwitch switchReference, System.Action<bool> action)
    {
        var rootObject = ObjectUtilities.GetRootObject(switchReference.transform);
        var general = TargetResolver.GetId(Simulation.Hardware.Weapons.TargetType.Player, rootObject);
        var key = TargetMapper.GetValue(Simulation.Hardware.Weapons.TargetType.Player, general);
        
        // The += reads the existing entry first, so _updatePlayerHeadLight must already have run
        // for this key, or the dictionary throws KeyNotFoundException.
        headLightSwitchEvents[key] += action;
    }

    public void RemoveLightListener(Simulation.HeadLightSwitch switchReference, System.Action<bool> action)
    {
        // These checks let removal run during teardown, when the resolver is gone or the root
        // object is no longer registered.
        if (TargetResolver != null)
        {
            var rootObject = ObjectUtilities.GetRootObject(switchReference.transform);
            if (TargetResolver.ContainsObjectKey(Simulation.Hardware.Weapons.TargetType.Player, rootObject))
            {
                var general = TargetResolver.GetId(Simulation.Hardware.Weapons.TargetType.Player, rootObject);
                var key = TargetMapper.GetValue(Simulation.Hardware.Weapons.TargetType.Player, general); 
                
                headLightSwitchEvents[key] -= action;
            }
        }
    }

    public void Tick(float elapsedMilliseconds)
    {
        foreach (var input in inputStates)
        {
            // The local player's input is a button to toggle with; every other player's input is
            // taken as the light state itself.
            if (input.Key == _localPlayerKey)
            {
                _updateLocalHeadLight(input.Value.toggleLight);
            }
            else
            {
                _updateOtherHeadLight(input.Key, input.Value.toggleLight);
            }
        }
    }

    void _updateLocalHeadLight(bool toggleLight)
    {
        // Rising edge only: inputs true, true, false, true over four ticks flip the state on the
        // first and fourth ticks, starting from on, so off then on again.
        if (toggleLight && !_canToggleHeadLight)
        {
            _canToggleHeadLight = true;

            toggleStates[_localPlayerKey] = !toggleStates[_localPlayerKey];

            headLightSwitchEvents[_localPlayerKey].Invoke(toggleStates[_localPlayerKey]);
        }

        if (!toggleLight)
        {
            _canToggleHeadLight = false;
        }
    }

    void _updateOtherHeadLight(int key, bool toggleLight)
    {
        // Listeners hear a remote player's state only when it differs from the stored one, so
        // repeated equal inputs cause no calls.
        if (toggleLight != toggleStates[key])
        {
            toggleStates[key] = toggleLight;

            headLightSwitchEvents[key].Invoke(toggleLight);
        }
    }

    public bool GetLightState(int entityId)
    {
        // Throws KeyNotFoundException for an id that was never set up through
        // _updatePlayerHeadLight.
        return toggleStates[entityId];
    }
}

internal class DefaultPlacementRule : PlacementRuleBase
{
    /// <summary>
    /// Accepts every position, rotation and cube type.
    /// </summary>
    public virtual bool IsValidPlacement(UnityEngine.Vector3 position, UnityEngine.Quaternion rotation, CubeTypeID cubeType)
    {
        return true;
    }
}

internal sealed class WebServicesEventHandler : EventDispatcherBase<Services.Web.Photon.WebServicesEventCode>
{
    // constructor
    public WebServicesEventHandler(IServiceContext followableEventsNode) : base(followableEventsNode, ServiceHub.GetInstance().GetBus())
    {}
}

internal sealed class SetMachineStateCommand : Svelto.Command.ICommand, Svelto.Command.IInjectableCommand<bool>
{
    bool _value;

    // Svelto.Command.ICommand
    public void Execute()
    {
        StateController.SendPresence(_value);
    }

    // Svelto.Command.IInjectableCommand<bool>
    public Svelto.Command.ICommand Inject(bool @object)
    {
        _value = @object;
        // Returning this lets the caller chain Inject and Execute in one expression.
        return this;
    }
    
    [Svelto.IoC.Inject]
    internal MatchmakingController StateController { private get; set; }
}

internal sealed class BrawlVersionOutdatedHandler : LobbyEventRequestBase<LobbyStatus>, IEventListener, IEventHandler3<LobbyStatus>, IDisposableHandler
{
    public override LobbyServiceLayer.Photon.LobbyEventCode GetEventCode()
    {
        return LobbyServiceLayer.Photon.LobbyEventCode.BrawlVersionOutdated;
    }

    protected override void OnEventReceived(ExitGames.Client.Photon.EventData eventData)
    {
        // Reports the error with the current user's name, logs, tells listeners the version is
        // outdated, then calls pkf on the NetworkSession instance, in that order.
        ErrorReporter.Report(ObfuscatedStrings.GetString(1517089257), ObfuscatedStrings.GetString(1517089199) + Authentication.User.Instance().Username + ObfuscatedStrings.GetString(1517089181), (string)null, (System.Collections.Generic.Dictionary<string, string>)null);

        Utility.Console.Log(ObfuscatedStrings.GetString(1517089114));
        
        Broadcast(LobbyStatus.VersionOutdated);
        
        NetworkSession.GetInstance().pkf();
    }
}

internal sealed class ScoreUpdateCommand : Svelto.Command.ICommand, Svelto.Command.Dispatcher.IInjectableCommand, Svelto.Command.IInjectableCommand<object>
{
    public Svelto.Command.ICommand Inject(object commandParameter)
    {
        // The as cast leaves the field null for a parameter of any other type, and Execute would
        // then fail on its first call.
        _availableAmmo = commandParameter as InGameStatEntry;
        return this;
    }

    [Svelto.IoC.Inject]
    public BattleStatsPresenter StatsService { get; set; }

    [Svelto.IoC.Inject]
    public IDamageReceiver DamageReceiver { private get; set; }

    [Svelto.IoC.Inject]
    public TargetingService TargetLookup { private get; set; }

    [Svelto.IoC.Inject]
    internal PremiumTimeManager DamageBonusProvider { private get; set; }

    [Svelto.IoC.Inject]
    internal StatsReporter KillTracker { private get; set; }

    public void Execute()
    {
        StatsService.UpdateStat(_availableAmmo.GetOwnerId(), _availableAmmo.GetStatId(), _availableAmmo.GetStatValue());
        // The same tick count goes into the Score stat and into KillTracker, next to the entry's
        // own stat.
        StatsService.UpdateStat(_availableAmmo.GetOwnerId(), InGameStatId.Score, _availableAmmo.GetStatTicks());
        KillTracker.SetValue(_availableAmmo.GetOwnerId(), _availableAmmo.GetStatTicks());

        // Only the local player's own entries add score through DamageReceiver.
        if (TargetLookup.IsMe(Simulation.Hardware.Weapons.TargetType.Player, _availableAmmo.GetOwnerId()))
        {
            var xp = _availableAmmo.GetStatTicks();
            
            if (DamageBonusProvider.IsPremium())
            {
                // GetValueA is read as a percentage: a value of 25 gives 1.25, so 40 ticks become
                // 50.
                var multiplier = 1.0f + DamageBonusProvider.GetValueA() * 0.01f;

                // Math.Round rounds halves to even, so 42.5 becomes 42 before the cast to uint.
                xp = (uint)Math.Round((float)_availableAmmo.GetStatTicks() * multiplier);
            }

            DamageReceiver.AddScore(xp);
        }
    }

    InGameStatEntry _availableAmmo;
}
#pragma warning restore 0109
