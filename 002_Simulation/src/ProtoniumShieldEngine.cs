/*
 * Drives the core object from game events and sends shield-entry events to the network. It
 * subscribes to the event hub once the framework is initialized and unsubscribes on destruction.
 * The core's place, attach and despawn actions are taken from a registered ProtoniumCoreController
 * and cleared on removal. Each tick sends at most one shield event per second while the core is
 * targeted and the shield flag is set.
 */
using System;
using Network.Events;
using Simulation.Hardware.Weapons;
using Svelto.Context;
using Svelto.IoC;
using Svelto.Ticker;
using UnityEngine;

internal sealed class ProtoniumShieldEngine : IWaitForFrameworkDestruction, IWaitForFrameworkInitialization, Svelto.ES.Legacy.IEngine,ITickable
{
    Action<UnityEngine.Vector3> _placeCoreOnGround;
    Action<UnityEngine.Rigidbody> _attachCoreToPlayer;
    Action _despawnCore;
    /// <summary>
    /// Set by SetTargetID and cleared by both the indicator handler and HideCore.
    /// </summary>
    bool _isTargetingTheCore;
    bool _coreCanActivateTheShield;
    /// <summary>
    /// Time.time before which Tick sends no further shield events.
    /// </summary>
    float nextEnterShieldWithCoreEvent = 0;
    GameEventHub _eventDispatcher;
    TargetingService _targetQuery;
    TargetLinkIndex _targetResolver;
    RigidbodyLocator _rigidbodyLocator;
    IEventDispatcher _networkDispatcher;
    CommandBuilder _physicsTicker;
    CoreAudioEvents _coreAudioEvents = new CoreAudioEvents();
    DisableShieldProtoniumCoreSequence _disableShieldProtoniumCoreSequence = new DisableShieldProtoniumCoreSequence();
    /// <summary>
    /// Last target id received; -1 means none.
    /// </summary>
    int _targetID = -1;


    void IWaitForFrameworkInitialization.OnFrameworkInitialized()
    {
        EventDispatcher.AddStartedListener(TeamBaseDestroyed);
        EventDispatcher.AddMovedListener(MoveToCoreReticle);
        EventDispatcher.AddIndexListener(SetTargetID);
        EventDispatcher.AddTargetMovedListener(DisplayProtoniumCoreIndicator);
        EventDispatcher.AddResetListener(HideCore);
        // The audio helper and the disable sequence subscribe to the same hub and are unsubscribed
        // in OnFrameworkDestroyed.
        _coreAudioEvents.Subscribe(EventDispatcher, TargetQuery, PhysicsTicker);
        _disableShieldProtoniumCoreSequence.Subscribe(EventDispatcher);
    }

    void IWaitForFrameworkDestruction.OnFrameworkDestroyed()
    {
        EventDispatcher.RemoveStartedListener(TeamBaseDestroyed);
        EventDispatcher.RemoveMovedListener(MoveToCoreReticle);
        EventDispatcher.RemoveIndexListener(SetTargetID);
        EventDispatcher.RemoveTargetMovedListener(DisplayProtoniumCoreIndicator);
        EventDispatcher.RemoveResetListener(HideCore);
        _coreAudioEvents.Unsubscribe(EventDispatcher);
        _disableShieldProtoniumCoreSequence.Unsubscribe(EventDispatcher);
    }
    
    [Inject]
    public GameEventHub EventDispatcher
    {
        private get { return _eventDispatcher; }
        set { _eventDispatcher = value; }
    }
    
    [Inject]
    public TargetingService TargetQuery
    {
        private get { return _targetQuery; }
        set { _targetQuery = value; }
    }
    
    [Inject]
    public TargetLinkIndex TargetResolver
    {
        private get { return _targetResolver; }
        set { _targetResolver = value; }
    }
    
    [Inject]
    public RigidbodyLocator RigidbodyLocator
    {
        private get { return _rigidbodyLocator; }
        set { _rigidbodyLocator = value; }
    }
    
    [Inject]
    public IEventDispatcher NetworkDispatcher
    {
        private get { return _networkDispatcher; }
        set { _networkDispatcher = value; }
    }
    
    [Inject]
    public CommandBuilder PhysicsTicker
    {
        private get { return _physicsTicker; }
        set { _physicsTicker = value; }
    }


    public Type[] AcceptedComponents()
    {
        return new[] {typeof(ProtoniumCoreController)};
    }

    public void Add(Svelto.ES.Legacy.IComponent component)
    {
        if (component is ProtoniumCoreController)
        {
            ProtoniumCoreController controller = component as ProtoniumCoreController;
            // Keeps only delegates to the controller's methods; every call below checks them for
            // null.
            _placeCoreOnGround = controller.PlaceCoreOnGround;
            _attachCoreToPlayer = controller.AttachCoreToPlayer;
            _despawnCore = controller.DespawnCore;
        }
    }

    public void Remove(Svelto.ES.Legacy.IComponent component)
    {
        // Clears all three delegates whatever component is passed.
        this._placeCoreOnGround = null;
        this._attachCoreToPlayer = null;
        this._despawnCore = null;
    }

    public void Tick(float deltaSec)
    {
        if (_isTargetingTheCore && _coreCanActivateTheShield)
        {
            EnterShieldLikeAStar();
        }
    }
    
    void TeamBaseDestroyed()
    {
    }

    void MoveToCoreReticle(Vector3 position)
    {
        if (_placeCoreOnGround != null)
        {
            _placeCoreOnGround(position);
        }
    }

    void SetTargetID(int _id)
    {
        _targetID = _id;

        // Recomputed on every id, so targeting a non-core player clears the flag.
        _isTargetingTheCore =
            TargetQuery.targetIdIsProtoniumCore(TargetType.Player, _targetID);

        // Maps the target id to a player id, finds that player's rigidbody and attaches the core
        // to it.
        var playerID = TargetResolver.GetSecondaryValue(TargetType.Player, _id);

        Rigidbody _rigidBody = RigidbodyLocator.GetRigidbody(TargetType.Player, playerID);

        if (_attachCoreToPlayer != null)
        {
            _attachCoreToPlayer(_rigidBody);
        }
    }

    void DisplayProtoniumCoreIndicator(Vector3 position)
    {
        // Moving the indicator means the core is on the ground, so the target is reset.
        _targetID = -1;

        _isTargetingTheCore = false;

        if (_placeCoreOnGround != null)
        {
            _placeCoreOnGround(position);
        }
    }

    void HideCore()
    {
        _targetID = -1;

        _isTargetingTheCore = false;

        if (_despawnCore != null)
        {
            _despawnCore();
        }
    }
    
    void EnterShieldLikeAStar()
    {
        // Throttles to one event per second: at Time.time 10.3 with the limit at 0, the event is
        // sent and the limit becomes 11.3, so ticks before 11.3 send nothing.
        float now = Time.time;

        if (now > nextEnterShieldWithCoreEvent)
        {
            nextEnterShieldWithCoreEvent = now + 1.0f;

            NetworkDispatcher.SendEvent(NetworkEvent.EnterShieldWithCore, new SerializableBase());
        }
    }

    void EnableCanFireShield()
    {
        _coreCanActivateTheShield = true;
    }

    void DisableCanFireShield()
    {
        _coreCanActivateTheShield = false;
    }
}
